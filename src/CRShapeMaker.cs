/*
 * Builds green four-vertex polygon sprites and a single line segment sprite. Corners go top-left,
 * top-right, bottom-right, bottom-left, and each int[] point is read as {x, y}.
 */
using UnityEngine;

public class CRShapeMaker {

	public static WTPolygonSprite GetSquare(float width, float height) {
		float length = width;
		float length2 = height;
		// The rectangle is centred on the origin, so width 10 and height 4 give (-5,2), (5,2),
		// (5,-2), (-5,-2).
		WTPolygonData data = new WTPolygonData (new Vector2[] {
			new Vector2 (0 - length / 2, length2 / 2),
			new Vector2 (length / 2, length2 / 2), 
			new Vector2 (length / 2, 0 - length2 / 2),
			new Vector2 (0 - length / 2, 0 - length2 / 2) 
		});
		return new WTPolygonSprite (data) {	color = Color.green	};
	}

	public static FDrawingSprite GetLine(Vector2 start, Vector2 end, Color color, int thickness) {
		FDrawingSprite drawer = new FDrawingSprite("whiteblock");
		
		drawer.SetLineThickness(thickness);
		drawer.SetLineColor(color);
		
		drawer.MoveTo(start.x, start.y);
		drawer.LineTo(end.x, end.y);
		
		return drawer;
	}

	public static WTPolygonSprite GetObtuseSquare(float width, float height, int[] topleft, int[] topright) {
		// Each bottom corner sits directly below its top point, lowered by height, so tops at
		// (0,10) and (8,14) with height 4 give (8,10) and (0,6).
		WTPolygonData data = new WTPolygonData (new Vector2[] {
			new Vector2 (topleft[0],topleft[1]),
			new Vector2 (topright[0],topright[1]), 
			new Vector2 (topright[0],topright[1] - height),
			new Vector2 (topleft[0],topleft[1] - height) 
		});
		return new WTPolygonSprite (data) {	color = Color.green	};
	}

	public static WTPolygonSprite GetCustomSquare(int[] topleft, int[] topright, int[] bottomright, int[] bottomleft) {
		WTPolygonData data = new WTPolygonData (new Vector2[] {
			new Vector2 (topleft[0],topleft[1]),
			new Vector2 (topright[0],topright[1]), 
			new Vector2 (bottomright[0],bottomright[1]),
			new Vector2 (bottomleft[0],bottomleft[1]) 
		});
		return new WTPolygonSprite (data) {	color = Color.green	};
	}
}
