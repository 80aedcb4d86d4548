using UnityEngine;

/// <summary>
/// Helpers that solve for the parameters where two lines cross. Degenerate input, where a pair of
/// points coincides, is reported as no intersection.
/// </summary>
public static class VectorUtils {

  public static bool SegmentsIntersect(Vector2 A, Vector2 B, Vector2 C, Vector2 D) {
    float S, T;
    if (LinesIntersect(A,B,C,D,out S, out T) &&
      S >= 0.0f && S <= 1.0f && T >= 0.0f && T <= 1.0f) {
      return true;
    }
    return false;
  }

  public static Vector2 LinesIntersectPoint(Vector2 A, Vector2 B, Vector2 C, Vector2 D, out bool valid) {
    float S, T;
    if (LinesIntersect(A,B,C,D,out S, out T)) {
       Vector2 intersection = new Vector2();
       intersection.x = A.x + S * (B.x - A.x);
       intersection.y = A.y + S * (B.y - A.y);
       valid = true;
       return intersection;
    }
    valid = false;
    return Vector2.zero;
  }

  /// <summary>
  /// S and T are fractions along A→B and C→D. For example, S = 0.5 is the midpoint of AB. When
  /// either pair of points coincides, both are set to 0 and the result is false.
  /// </summary>
  public static bool LinesIntersect(Vector2 A, Vector2 B, Vector2 C, Vector2 D, out float S, out float T) {
    if ( (A.x == B.x && A.y == B.y) || (C.x == D.x && C.y == D.y)) {
      S = T = 0;
      return false;
    }
    float BAx = B.x - A.x;
    float BAy = B.y - A.y;
    float DCx = D.x - C.x;
    float DCy = D.y - C.y;
    float ACx = A.x - C.x;
    float ACy = A.y - C.y;
    float denom = DCy * BAx - DCx * BAy;
    S = DCx * ACy - DCy * ACx;
    T = BAx * ACy - BAy * ACx;
    
    // Parallel lines count as intersecting only when a numerator is zero, that is when they are
    // collinear. Then S is the first point of AB, from A on, that CD covers, and T is that point's
    // fraction along CD, so both lie in 0..1 only when the segments overlap.
    if (denom == 0) {
      if (S == 0 || T == 0) {
        float BA2 = BAx * BAx + BAy * BAy;
        float SC = -(ACx * BAx + ACy * BAy) / BA2;
        float SD = ((D.x - A.x) * BAx + (D.y - A.y) * BAy) / BA2;
        S = Mathf.Max(0, Mathf.Min(SC, SD));
        T = (S - SC) / (SD - SC);
        return true;
      }
      return false;
    }
    S = S / denom;
    T = T / denom;
    return true;
  }

  public static float Angle(Vector2 vector) {
    Vector2 right = new Vector2(1,0);
    float angle = Vector2.Angle(vector, right);
    // Vector2.Angle only spans 0..180, so the cross sign picks the half-plane. For example, (0,-1)
    // has crossz 1, so the result is 360 - 90 = 270.
    float crossz = Vector3.Cross((Vector3)vector, (Vector3)right).z;
    if (crossz > 0) {
	    angle = 360-angle;
    }
    return angle;
  }
}
