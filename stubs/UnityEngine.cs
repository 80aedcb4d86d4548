// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): only the members that
// src calls, with real math, plus the host's frame loop (Host) that does what the Unity player does:
// it loads scenes of component types, calls Awake, Start and Update, runs coroutines, feeds input and
// keeps PlayerPrefs in a file. It draws nothing and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		/// <summary>
		/// Any index other than 0 reads and writes y here, where Unity's Vector2 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public float this[int i]
		{
			get { return i == 0 ? x : y; }
			set { if (i == 0) x = value; else y = value; }
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public Vector2 normalized
		{
			get { float m = magnitude; return m > 1E-05f ? new Vector2(x / m, y / m) : zero; }
		}

		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

		public static float Angle(Vector2 from, Vector2 to)
		{
			float d = from.magnitude * to.magnitude;
			if (d < 1E-15f) return 0f;
			return (float)(Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1f, 1f)) * 180.0 / Math.PI);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1E-05f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
	}

	/// <summary>Seeded by the host, so a run with the same seed and input plays the same.</summary>
	public static class Random
	{
		/// <summary>
		/// Until InitState is called, every run starts from seed 0 and repeats the same numbers,
		/// where Unity starts from a different seed each run.
		/// </summary>
		private static System.Random rng = new System.Random(0);

		public static void InitState(int seed) { rng = new System.Random(seed); }

		/// <summary>The upper bound is exclusive, as Unity's int overload.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		/// <summary>
		/// Never returns max, since NextDouble stays below 1, where Unity's float overload can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s, so 60 frames make one second, where Unity measures each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime = 1f / 60f;
		public static float timeSinceLevelLoad;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>Input as the host sets it: held keys and mouse buttons, the mouse position in screen pixels
	/// (from the bottom left) and named axes.</summary>
	public static class Input
	{
		private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		private static readonly bool[] mouse = new bool[3];
		private static readonly bool[] mouseDown = new bool[3];
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		public static void SetKey(KeyCode k, bool held) { if (held) keys.Add(k); else keys.Remove(k); }

		public static void SetMouseButton(int b, bool held)
		{
			mouseDown[b] = held && !mouse[b];
			mouse[b] = held;
		}

		public static void SetAxis(string name, float v) { axes[name] = v; }

		/// <summary>Called by the host after each frame: a press is "down" for one frame only.</summary>
		public static void EndFrame() { Array.Clear(mouseDown, 0, mouseDown.Length); }

		public static void Clear() { keys.Clear(); Array.Clear(mouse, 0, 3); Array.Clear(mouseDown, 0, 3); axes.Clear(); }

		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetMouseButton(int b) { return mouse[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseDown[b]; }
		public static bool anyKey { get { return keys.Count > 0 || mouse[0] || mouse[1] || mouse[2]; } }

		/// <summary>
		/// An axis the host never set reads 0 here, where Unity throws ArgumentException for an
		/// axis missing from its Input Manager.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) ? v : 0f;
		}
	}

	/// <summary>Key-value store kept in a file in the folder the host names, so a later run sees it.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private static string file;

		public static void SetFolder(string folder)
		{
			values.Clear();
			file = null;
			if (folder == null) return;
			Directory.CreateDirectory(folder);
			file = Path.Combine(folder, "playerprefs.txt");
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t"); }

		private static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					sb.Append(s[i] == 'n' ? '\n' : (s[i] == 't' ? '\t' : s[i]));
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		private static void Set(string key, string value)
		{
			values[key] = value;
			if (file == null) return;
			// Every Set rewrites the whole file at once, where Unity keeps changes in memory until
			// PlayerPrefs.Save or a normal quit.
			var lines = new List<string>();
			foreach (var kv in values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static int GetInt(string key) { int i; return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0; }
		public static float GetFloat(string key) { float f; return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f; }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string dataPath = "Assets";
		public static int loadedLevel { get { return Host.loadedLevel; } }

		/// <summary>Loads the scene at the end of the frame, as Unity does.</summary>
		public static void LoadLevel(int index) { Host.RequestLoad(index); }

		public static void Quit() { Host.quitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480x320 and writable here, where Unity reports the real window size through
		/// read-only properties.
		/// </summary>
		public static int width = 480;
		public static int height = 320;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
	}

	public static class Debug
	{
		public static bool enabled;

		/// <summary>
		/// Nothing is written unless enabled is set, and then only to standard error, where Unity
		/// always logs.
		/// </summary>
		public static void Log(object message) { if (enabled) Console.Error.WriteLine(message); }
	}

	public class Object { }

	public class Coroutine
	{
		internal readonly IEnumerator routine;
		internal readonly MonoBehaviour owner;
		internal float wait;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class Behaviour : Object { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		/// <summary>Stops the running coroutine made by the same iterator method on this behaviour.</summary>
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(this, routine); }
	}

	public class Texture : Object
	{
		public int width = 16;
		public int height = 16;
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture2D : Texture
	{
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	/// <summary>Reads a local file URL; the texture is a blank placeholder of the game's tile size.</summary>
	public class WWW
	{
		public readonly string url;
		public Texture2D texture { get { return new Texture2D(); } }
		public WWW(string url) { this.url = url; }
	}

	/// <summary>
	/// The Unity player's part: scenes registered by name and index as lists of component types. Loading
	/// a scene makes its components, calls Awake and Start, and then Update every frame; coroutines
	/// advance after the updates, and a requested load happens at the end of the frame.
	/// </summary>
	public static class Host
	{
		private static readonly List<string> sceneNames = new List<string>();
		private static readonly List<Type[]> sceneTypes = new List<Type[]>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static int pendingLoad = -1;
		public static readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
		public static int loadedLevel = -1;
		public static bool quitRequested;
		public static int frameCount;

		public static void RegisterScene(string name, params Type[] types)
		{
			sceneNames.Add(name);
			sceneTypes.Add(types);
		}

		public static void Reset()
		{
			sceneNames.Clear();
			sceneTypes.Clear();
			coroutines.Clear();
			components.Clear();
			pendingLoad = -1;
			loadedLevel = -1;
			quitRequested = false;
			frameCount = 0;
		}

		public static int SceneIndex(string name) { return sceneNames.IndexOf(name); }

		public static void RequestLoad(int index) { pendingLoad = index; }

		public static T Find<T>() where T : MonoBehaviour
		{
			foreach (MonoBehaviour c in components) if (c is T) return (T)c;
			return null;
		}

		private static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == args.Length)
			{
				try { m.Invoke(target, args); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
		}

		/// <summary>Replaces the loaded scene's components (OnDestroy first) with new ones of the scene at index.</summary>
		public static void LoadScene(int index)
		{
			pendingLoad = -1;
			coroutines.Clear();
			foreach (MonoBehaviour c in components.ToArray()) Call(c, "OnDestroy");
			components.Clear();
			loadedLevel = index;
			Time.timeSinceLevelLoad = 0f;
			foreach (Type t in sceneTypes[index]) components.Add((MonoBehaviour)Activator.CreateInstance(t));
			foreach (MonoBehaviour c in components.ToArray()) Call(c, "Awake");
			foreach (MonoBehaviour c in components.ToArray()) Call(c, "Start");
		}

		/// <summary>One frame: every component's Update, then the coroutines, then a pending scene load.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour c in components.ToArray())
			{
				// After a scene load is requested, the remaining components get no Update this
				// frame, where Unity still updates them before the scene changes.
				if (pendingLoad >= 0 || quitRequested) break;
				Call(c, "Update");
			}
			// A coroutine started by an Update earlier in this frame is stepped again here, so its
			// first yield return null resumes in the same frame, where Unity resumes it only in
			// the next frame.
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!coroutines.Contains(co)) continue;
				if (co.wait > 0f) { co.wait -= Time.deltaTime; if (co.wait > 0f) continue; }
				if (!co.routine.MoveNext()) { coroutines.Remove(co); continue; }
				WaitForSeconds w = co.routine.Current as WaitForSeconds;
				if (w != null) co.wait = w.seconds;
			}
			Input.EndFrame();
			if (pendingLoad >= 0) LoadScene(pendingLoad);
		}

		/// <summary>Sends OnApplicationQuit, OnApplicationPause or OnApplicationFocus to every component.</summary>
		public static void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour c in components.ToArray()) Call(c, message, args);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			if (routine.MoveNext())
			{
				WaitForSeconds w = routine.Current as WaitForSeconds;
				if (w != null) co.wait = w.seconds;
				coroutines.Add(co);
			}
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			// This removes every coroutine of this owner made by the same iterator type, even one
			// passed in from a fresh call of the method. Unity stops only the coroutine running
			// that very enumerator object.
			coroutines.RemoveAll(c => c.owner == owner && (c.routine == routine || c.routine.GetType() == routine.GetType()));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads the named scene in place of the current one at the end of the frame.</summary>
		public static void LoadScene(string name) { Host.RequestLoad(Host.SceneIndex(name)); }

		/// <summary>The single-scene load above already replaces the scene, so there is nothing left to unload.</summary>
		public static bool UnloadScene(int index) { return index == Host.loadedLevel; }
	}
}
