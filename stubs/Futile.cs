// Stand-in for the Futile 2D framework's core (FNode, FContainer, FStage, FSprite, FLabel, FAtlasManager,
// Futile ...) and the add-ons src uses (FWipeSprite, FDrawingSprite, WTPolygonSprite), with the FNode
// extras of the game's own Futile. The scene graph is real (positions, scale, rotation, alpha,
// visibility, sortZ order, parents); atlases hand out blank 16x16 placeholder elements and fonts give
// every character one width. Nothing is drawn: FRenderer prints what would be on the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class FutileException : Exception
{
	public FutileException(string message) : base(message) { }
}

public class FMatrix
{
	public float a = 1f, b, c, d = 1f, tx, ty;

	public void ApplyVector3FromLocalVector2(ref Vector3 outVector, Vector2 localVector, float z)
	{
		outVector.x = a * localVector.x + c * localVector.y + tx;
		outVector.y = b * localVector.x + d * localVector.y + ty;
		outVector.z = z;
	}
}

public class FNode
{
	public delegate void UpdateDelegate();

	private float _x, _y, _scaleX = 1f, _scaleY = 1f, _rotation, _alpha = 1f, _sortZ;
	private bool _visible = true;
	private Futile.FutileUpdateDelegate _updateDelegate;
	protected FMatrix _concatenatedMatrix = new FMatrix();
	protected bool _isAlphaDirty;
	public FContainer container;

	public FNode() { }

	public float x { get { return _x; } set { _x = value; } }
	public float y { get { return _y; } set { _y = value; } }
	public float scaleX { get { return _scaleX; } set { _scaleX = value; } }
	public float scaleY { get { return _scaleY; } set { _scaleY = value; } }
	public float scale { get { return _scaleX; } set { _scaleX = value; _scaleY = value; } }
	/// <summary>Degrees, clockwise.</summary>
	public float rotation { get { return _rotation; } set { _rotation = value; } }
	public float alpha { get { return _alpha; } set { _alpha = Math.Max(0f, Math.Min(1f, value)); _isAlphaDirty = true; } }
	public bool isVisible { get { return _visible; } set { _visible = value; } }

	public float sortZ
	{
		get { return _sortZ; }
		set { _sortZ = value; }
	}

	protected bool _isOnStage
	{
		get
		{
			FNode n = this;
			while (n.container != null) n = n.container;
			return n is FStage;
		}
	}

	public Vector2 GetPosition() { return new Vector2(_x, _y); }
	public void SetPosition(Vector2 p) { _x = p.x; _y = p.y; }
	public void SetPosition(float x, float y) { _x = x; _y = y; }

	public Vector2 LocalToParent(Vector2 p)
	{
		float r = _rotation * Mathf.PI / 180f;
		float sx = p.x * _scaleX, sy = p.y * _scaleY;
		return new Vector2(sx * Mathf.Cos(r) + sy * Mathf.Sin(r) + _x, -sx * Mathf.Sin(r) + sy * Mathf.Cos(r) + _y);
	}

	public Vector2 ParentToLocal(Vector2 p)
	{
		float r = _rotation * Mathf.PI / 180f;
		float dx = p.x - _x, dy = p.y - _y;
		float lx = dx * Mathf.Cos(r) - dy * Mathf.Sin(r);
		float ly = dx * Mathf.Sin(r) + dy * Mathf.Cos(r);
		return new Vector2(_scaleX != 0f ? lx / _scaleX : 0f, _scaleY != 0f ? ly / _scaleY : 0f);
	}

	/// <summary>From this node's space to the space of the topmost container (the stage).</summary>
	public Vector2 LocalToGlobal(Vector2 p)
	{
		for (FNode n = this; n != null && !(n is FStage); n = n.container) p = n.LocalToParent(p);
		return p;
	}

	public Vector2 GlobalToLocal(Vector2 p)
	{
		var chain = new List<FNode>();
		for (FNode n = this; n != null && !(n is FStage); n = n.container) chain.Add(n);
		for (int i = chain.Count - 1; i >= 0; i--) p = chain[i].ParentToLocal(p);
		return p;
	}

	public Vector2 OtherToLocal(FNode otherNode, Vector2 otherVector)
	{
		return GlobalToLocal(otherNode.LocalToGlobal(otherVector));
	}

	public Vector2 GetLocalMousePosition() { return GlobalToLocal(Futile.MouseStagePosition()); }

	public void RemoveFromContainer() { if (container != null) container.RemoveChild(this); }

	public void MoveToFront() { if (container != null) container.MoveChild(this, true); }

	public void MoveToBack() { if (container != null) container.MoveChild(this, false); }

	public virtual void Redraw(bool shouldForceDirty, bool shouldUpdateDepth) { }

	public void ListenForUpdate(Futile.FutileUpdateDelegate updateDelegate)
	{
		RemoveListenForUpdate();
		_updateDelegate = updateDelegate;
		// The delegate is added at once and stays after the node leaves the stage, where Futile
		// adds it only while the node is on the stage.
		if (Futile.instance != null) Futile.instance.AddUpdateListener(updateDelegate);
	}

	public void RemoveListenForUpdate()
	{
		if (_updateDelegate != null && Futile.instance != null) Futile.instance.RemoveUpdateListener(_updateDelegate);
		_updateDelegate = null;
	}

	// The game's own Futile added these three.

	/// <summary>"rrggbb" (an optional '#' and "aa" allowed) to a colour.</summary>
	public static Color HexToColor(string hex)
	{
		hex = hex.TrimStart('#');
		Func<int, float> part = i => int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber) / 255f;
		return new Color(part(0), part(2), part(4), hex.Length >= 8 ? part(6) : 1f);
	}

	/// <summary>The angle from start to end in degrees, clockwise as Futile's rotation turns.</summary>
	public float getAngle(Vector2 start, Vector2 end)
	{
		return -Mathf.Atan2(end.y - start.y, end.x - start.x) * 180f / Mathf.PI;
	}

	/// <summary>The point the fraction t of the way from a to b.</summary>
	public Vector2 IntermediatePoint(Vector2 a, Vector2 b, float t)
	{
		return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
	}
}

public class FContainer : FNode
{
	protected List<FNode> _childNodes = new List<FNode>();
	public bool shouldSortByZ;

	public void AddChild(FNode node)
	{
		if (node.container != null) node.container.RemoveChild(node);
		_childNodes.Add(node);
		node.container = this;
	}

	public void AddChildAtIndex(FNode node, int index)
	{
		if (node.container != null) node.container.RemoveChild(node);
		_childNodes.Insert(Math.Max(0, Math.Min(index, _childNodes.Count)), node);
		node.container = this;
	}

	public void RemoveChild(FNode node)
	{
		if (node.container != this) return;
		_childNodes.Remove(node);
		node.container = null;
	}

	public void RemoveAllChildren()
	{
		foreach (FNode n in _childNodes) n.container = null;
		_childNodes.Clear();
	}

	internal void MoveChild(FNode node, bool toFront)
	{
		_childNodes.Remove(node);
		if (toFront) _childNodes.Add(node); else _childNodes.Insert(0, node);
	}

	public int GetChildCount() { return _childNodes.Count; }

	public FNode GetChildAt(int index) { return _childNodes[index]; }

	/// <summary>Children in drawing order: by sortZ when shouldSortByZ is set, keeping the order of equals.</summary>
	public IEnumerable<FNode> DrawOrder()
	{
		return shouldSortByZ ? _childNodes.OrderBy(n => n.sortZ).ToList() : _childNodes.ToList();
	}
}

public class FStage : FContainer
{
	public readonly string name;
	public FStage(string name) { this.name = name; }
}

public class FShader
{
	public static readonly FShader Basic = new FShader("Basic");
	public static readonly FShader SolidColored = new FShader("SolidColored");
	public readonly string name;
	private FShader(string name) { this.name = name; }
}

public class FFacetType
{
	public static readonly FFacetType Quad = new FFacetType(4);
	public static readonly FFacetType Triangle = new FFacetType(3);
	public readonly int vertsPerFacet;
	private FFacetType(int verts) { vertsPerFacet = verts; }
}

public class FFacetRenderLayer
{
	public Vector3[] vertices;
	public Vector2[] uvs;
	public Color[] colors;

	public FFacetRenderLayer(int size)
	{
		vertices = new Vector3[size];
		uvs = new Vector2[size];
		colors = new Color[size];
	}

	public void HandleVertsChange() { }
}

public class FFacetNode : FNode
{
	protected FAtlasElement _element;
	protected FFacetRenderLayer _renderLayer;
	protected bool _isMeshDirty;
	protected int _firstFacetIndex = -1;
	public FShader shader = FShader.Basic;

	protected void Init(FFacetType facetType, FAtlasElement element, int numberOfFacetsNeeded)
	{
		_element = element;
		_renderLayer = new FFacetRenderLayer(facetType.vertsPerFacet * numberOfFacetsNeeded);
		_isMeshDirty = true;
	}

	public virtual FAtlasElement element { get { return _element; } set { _element = value; _isMeshDirty = true; } }

	public virtual void PopulateRenderLayer() { }
}

public class FSprite : FFacetNode
{
	protected Color _color = Color.white;
	protected Color _alphaColor = Color.white;

	protected FSprite() { }

	public FSprite(string elementName)
	{
		Init(FFacetType.Quad, Futile.atlasManager.GetElementWithName(elementName), 1);
		UpdateLocalVertices();
	}

	public Color color { get { return _color; } set { _color = value; _alphaColor = value; _alphaColor.a *= alpha; } }

	public virtual float width { get { return scaleX * (element != null ? element.sourceSize.x : 0f); } set { scaleX = value / element.sourceSize.x; } }

	public virtual float height { get { return scaleY * (element != null ? element.sourceSize.y : 0f); } set { scaleY = value / element.sourceSize.y; } }

	public virtual void UpdateLocalVertices() { _isMeshDirty = true; }
}

/// <summary>A sprite whose top and bottom can be wiped away (1 shows all).</summary>
public class FWipeSprite : FSprite
{
	public float wipeTopAmount = 1f;
	public float wipeBottomAmount = 1f;

	public FWipeSprite(string elementName) : base(elementName) { }
}

/// <summary>A sprite of lines drawn with a pen; its size is the bounds of what was drawn.</summary>
public class FDrawingSprite : FSprite
{
	private float thickness = 1f;
	private Color lineColor = Color.white;
	private Vector2 pen;
	private Rect bounds;
	private bool drawn;

	public FDrawingSprite(string elementName) : base(elementName) { }

	public void SetLineThickness(float t) { thickness = t; }
	public void SetLineColor(Color c) { lineColor = c; }
	public void MoveTo(float x, float y) { pen = new Vector2(x, y); }

	public void LineTo(float x, float y)
	{
		float minX = Math.Min(pen.x, x), minY = Math.Min(pen.y, y) - thickness / 2f;
		float maxX = Math.Max(pen.x, x), maxY = Math.Max(pen.y, y) + thickness / 2f;
		if (drawn)
		{
			minX = Math.Min(minX, bounds.xMin); minY = Math.Min(minY, bounds.yMin);
			maxX = Math.Max(maxX, bounds.xMax); maxY = Math.Max(maxY, bounds.yMax);
		}
		bounds = new Rect(minX, minY, maxX - minX, maxY - minY);
		drawn = true;
		pen = new Vector2(x, y);
	}

	public override float width { get { return bounds.width * scaleX; } }
	public override float height { get { return bounds.height * scaleY; } }
}

/// <summary>A filled polygon; its size is the bounds of the polygon.</summary>
public class WTPolygonSprite : FSprite
{
	public readonly WTPolygonData polygonData;

	public WTPolygonSprite(WTPolygonData data) : base("whiteblock") { polygonData = data; }

	public override float width { get { var v = polygonData.polygonVertices; return (v.Max(p => p.x) - v.Min(p => p.x)) * scaleX; } }
	public override float height { get { var v = polygonData.polygonVertices; return (v.Max(p => p.y) - v.Min(p => p.y)) * scaleY; } }
}

public static class FPUtils
{
	/// <summary>Triangle indices of a polygon by ear clipping (vertices in either winding).</summary>
	public static int[] Triangulate(Vector2[] v)
	{
		var idx = Enumerable.Range(0, v.Length).ToList();
		float area = 0f;
		for (int i = 0; i < v.Length; i++) area += v[i].x * v[(i + 1) % v.Length].y - v[(i + 1) % v.Length].x * v[i].y;
		if (area < 0f) idx.Reverse();
		var tris = new List<int>();
		int guard = idx.Count * idx.Count;
		while (idx.Count > 3 && guard-- > 0)
		{
			for (int i = 0; i < idx.Count; i++)
			{
				int a = idx[(i + idx.Count - 1) % idx.Count], b = idx[i], c = idx[(i + 1) % idx.Count];
				if ((v[b].x - v[a].x) * (v[c].y - v[a].y) - (v[b].y - v[a].y) * (v[c].x - v[a].x) <= 0f) continue;
				bool inside = idx.Any(p => p != a && p != b && p != c && InTriangle(v[p], v[a], v[b], v[c]));
				if (inside) continue;
				tris.AddRange(new[] { a, b, c });
				idx.RemoveAt(i);
				break;
			}
		}
		if (idx.Count == 3) tris.AddRange(idx);
		return tris.ToArray();
	}

	private static bool InTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
	{
		Func<Vector2, Vector2, Vector2, float> side = (p1, p2, p3) => (p1.x - p3.x) * (p2.y - p3.y) - (p2.x - p3.x) * (p1.y - p3.y);
		float d1 = side(p, a, b), d2 = side(p, b, c), d3 = side(p, c, a);
		return !((d1 < 0 || d2 < 0 || d3 < 0) && (d1 > 0 || d2 > 0 || d3 > 0));
	}
}

public struct FLetterQuad
{
	public char c;
	public Rect rect;
}

/// <summary>A line of text in a font whose characters all have one width.</summary>
public class FLabel : FFacetNode
{
	private string _text;
	private readonly FFont font;
	public Color color = Color.white;
	public FLabelAlignment alignment = FLabelAlignment.Center;

	public FLabel(string fontName, string text)
	{
		font = Futile.atlasManager.GetFontWithName(fontName);
		_text = text ?? "";
	}

	public string text { get { return _text; } set { _text = value ?? ""; } }

	public Rect textRect
	{
		get
		{
			string[] lines = _text.Split('\n');
			float w = lines.Max(l => l.Length) * font.charWidth;
			float h = lines.Length * font.lineHeight;
			float left = alignment == FLabelAlignment.Left ? 0f : (alignment == FLabelAlignment.Right ? -w : -w / 2f);
			return new Rect(left, -h / 2f, w, h);
		}
	}
}

public class FAtlasElement
{
	public string name;
	public FAtlas atlas;
	public Vector2 sourceSize = new Vector2(16f, 16f);
	public Vector2 uvTopLeft = new Vector2(0f, 1f);
	public Vector2 uvTopRight = new Vector2(1f, 1f);
	public Vector2 uvBottomLeft = new Vector2(0f, 0f);
	public Vector2 uvBottomRight = new Vector2(1f, 0f);
}

public class FAtlas
{
	public readonly string name;
	public FAtlas(string name) { this.name = name; }
}

public class FFont
{
	public readonly string name;
	public float charWidth = 6f;
	public float lineHeight = 10f;
	public FFont(string name) { this.name = name; }
}

/// <summary>Every element asked for is a blank 16x16 placeholder, made on request and kept.</summary>
public class FAtlasManager
{
	private readonly Dictionary<string, FAtlas> atlases = new Dictionary<string, FAtlas>();
	private readonly Dictionary<string, FAtlasElement> elements = new Dictionary<string, FAtlasElement>();
	private readonly Dictionary<string, FFont> fonts = new Dictionary<string, FFont>();

	/// <summary>
	/// Only the name is recorded: no file is read, no elements are listed and a missing path gives
	/// no error, unlike Futile, which loads the texture and atlas data and throws when they are
	/// missing.
	/// </summary>
	public FAtlas LoadAtlas(string atlasPath) { return Register(atlasPath); }

	public FAtlas LoadImage(string imagePath)
	{
		FAtlas atlas = Register(imagePath);
		GetElementWithName(imagePath).atlas = atlas;
		return atlas;
	}

	public FAtlas LoadAtlasFromTexture(string name, string imagePath, Texture texture) { return Register(name); }

	private FAtlas Register(string name)
	{
		FAtlas atlas;
		if (!atlases.TryGetValue(name, out atlas)) atlases[name] = atlas = new FAtlas(name);
		return atlas;
	}

	public FAtlas GetAtlasWithName(string name)
	{
		FAtlas atlas;
		return atlases.TryGetValue(name, out atlas) ? atlas : null;
	}

	/// <summary>
	/// Elements handed out earlier stay available after this, where Futile also drops the unloaded
	/// atlas's elements from its lookup by name.
	/// </summary>
	public void ActuallyUnloadAtlasOrImage(string name) { atlases.Remove(name); }

	public FAtlasElement GetElementWithName(string elementName)
	{
		FAtlasElement e;
		// Futile instead throws FutileException for a name that is in no loaded atlas.
		if (!elements.TryGetValue(elementName, out e)) elements[elementName] = e = new FAtlasElement { name = elementName };
		return e;
	}

	public void LoadFont(string name, string elementName, string configPath, float offsetX, float offsetY)
	{
		// The config path and both offsets are ignored and nothing is read, where Futile builds
		// the font's characters from the config file.
		fonts[name] = new FFont(name);
	}

	public FFont GetFontWithName(string name)
	{
		FFont f;
		// An unknown font name gives a fresh default font that is not stored, where Futile throws
		// FutileException.
		return fonts.TryGetValue(name, out f) ? f : new FFont(name);
	}
}

public static class FAtlasManagerProjectExtensions
{
	/// <summary>Every name has a placeholder element, so every name is there.</summary>
	public static bool HasAtlasElement(this FAtlasManager manager, string elementName) { return !string.IsNullOrEmpty(elementName); }
}

public static class RXRectExtensions
{
	public static bool CheckIntersect(this Rect a, Rect b)
	{
		return a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax;
	}
}

public static class FSoundManager
{
	/// <summary>There is no sound device: nothing plays.</summary>
	public static void PlaySound(string resourceName, float volume) { }
}

public class FResolutionLevel
{
	public float maxLength;
	public float displayScale;
	public float resourceScale;
	public string resourceSuffix;
}

public class FutileParams
{
	public readonly List<FResolutionLevel> resLevels = new List<FResolutionLevel>();
	public Vector2 origin = new Vector2(0.5f, 0.5f);

	/// <summary>
	/// All four orientation flags are ignored.
	/// </summary>
	public FutileParams(bool supportsLandscapeLeft, bool supportsLandscapeRight, bool supportsPortrait, bool supportsPortraitUpsideDown) { }

	public FResolutionLevel AddResolutionLevel(float maxLength, float displayScale, float resourceScale, string resourceSuffix)
	{
		var level = new FResolutionLevel { maxLength = maxLength, displayScale = displayScale, resourceScale = resourceScale, resourceSuffix = resourceSuffix };
		resLevels.Add(level);
		return level;
	}
}

/// <summary>The virtual screen: its width is the resolution level's length, scaled from the real pixels.</summary>
public class FScreen
{
	public float width, height, pixelWidth, pixelHeight, scale = 1f;
	public Vector2 origin;
	public float halfWidth { get { return width / 2f; } }
	public float halfHeight { get { return height / 2f; } }
}

public class Futile : MonoBehaviour
{
	public delegate void FutileUpdateDelegate();

	public static Futile instance;
	public static FStage stage;
	public static FScreen screen;
	public static FAtlasManager atlasManager;
	private readonly List<FutileUpdateDelegate> updateListeners = new List<FutileUpdateDelegate>();

	private void Awake() { instance = this; }

	public void Init(FutileParams fp)
	{
		// The virtual width is always the last added level's maxLength, whatever the screen size,
		// where Futile picks the first level whose maxLength covers the screen's longer side and
		// scales by its displayScale. With the screen at 480x320 and a last level of 480, scale is
		// 1, width 480 and height 320. A last level of 960 gives scale 0.5, width 960 and height
		// 640.
		float length = fp.resLevels.Count > 0 ? fp.resLevels[fp.resLevels.Count - 1].maxLength : Screen.width;
		screen = new FScreen { pixelWidth = Screen.width, pixelHeight = Screen.height, origin = fp.origin };
		screen.scale = Screen.width / length;
		screen.width = length;
		screen.height = Screen.height / screen.scale;
		stage = new FStage("Futile.stage");
		atlasManager = new FAtlasManager();
	}

	/// <summary>The mouse position on the stage: the origin sits at fp.origin of the screen.</summary>
	public static Vector2 MouseStagePosition()
	{
		return new Vector2((Input.mousePosition.x - screen.pixelWidth * screen.origin.x) / screen.scale,
			(Input.mousePosition.y - screen.pixelHeight * screen.origin.y) / screen.scale);
	}

	public void AddUpdateListener(FutileUpdateDelegate d) { updateListeners.Add(d); }

	public void RemoveUpdateListener(FutileUpdateDelegate d) { updateListeners.Remove(d); }

	private void Update()
	{
		foreach (FutileUpdateDelegate d in updateListeners.ToArray())
		{
			if (updateListeners.Contains(d)) d();
		}
	}
}

/// <summary>
/// The renderer's stand-in: instead of drawing, it lists what is on the screen. Labels with their text,
/// sprites by element name, each with its position on the virtual screen (the centre is 0,0; y up).
/// </summary>
public static class FRenderer
{
	public static string PrintScreen()
	{
		var labels = new List<KeyValuePair<string, Vector2>[]>();
		var sprites = new SortedDictionary<string, List<string>>(StringComparer.Ordinal);
		if (Futile.stage != null) Walk(Futile.stage, 1f, labels, sprites);
		var sb = new StringBuilder();
		foreach (var l in labels) sb.AppendLine(l[1].Key + "(" + Math.Round(l[1].Value.x) + "," + Math.Round(l[1].Value.y) + ")");
		foreach (var kv in sprites) sb.AppendLine(kv.Key + " x" + kv.Value.Count + ": " + string.Join(" ", kv.Value));
		return sb.ToString();
	}

	private static void Walk(FNode node, float alpha, List<KeyValuePair<string, Vector2>[]> labels, SortedDictionary<string, List<string>> sprites)
	{
		if (!node.isVisible) return;
		alpha *= node.alpha;
		if (alpha <= 0.01f) return;
		Vector2 p = node.LocalToGlobal(Vector2.zero);
		bool onScreen = Math.Abs(p.x) <= Futile.screen.halfWidth + 8f && Math.Abs(p.y) <= Futile.screen.halfHeight + 8f;
		string at = "(" + Math.Round(p.x) + "," + Math.Round(p.y) + ")";
		FLabel label = node as FLabel;
		FSprite sprite = node as FSprite;
		if (label != null && onScreen && label.text.Trim() != "")
		{
			// An outlined label is the same text drawn a few times a pixel or two around one spot: it
			// is listed once, at the position of the copy drawn last (on top).
			string text = "label \"" + label.text.Replace("\n", "\\n") + "\" ";
			int same = labels.FindIndex(l => l[0].Key == text && Math.Abs(l[0].Value.x - p.x) <= 4f && Math.Abs(l[0].Value.y - p.y) <= 4f);
			var entry = new KeyValuePair<string, Vector2>(text, p);
			if (same >= 0) labels[same][1] = entry;
			else labels.Add(new[] { entry, entry });
		}
		else if (sprite != null && onScreen && sprite.element != null)
		{
			List<string> list;
			if (!sprites.TryGetValue(sprite.element.name, out list)) sprites[sprite.element.name] = list = new List<string>();
			list.Add(at);
		}
		FContainer c = node as FContainer;
		if (c != null) foreach (FNode child in c.DrawOrder()) Walk(child, alpha, labels, sprites);
	}
}
