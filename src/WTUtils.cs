using UnityEngine;

public static class WTUtils {
  //p0 and p1 are one line, p2 and p3 are another line
  //u = intersection point along line 1
  //v = intersection point along line 2
  
  public static bool IntersectLineSegments(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3) {
    Vector2 A = p1-p0;
    Vector2 B = p3-p2;

    // This is the 2D cross product of the two directions. Zero covers parallel or zero-length
    // segments, so collinear overlaps return false.
    float AxBy = -B.x *A.y +A.x*B.y;
    //lines are parallel
    if (AxBy == 0.0f) return false;
    
    //values of u and v
    float u,v;
    u = (-A.y*(p0.x-p2.x) + A.x*(p0.y-p2.y))/AxBy;
    v = (B.x*(p0.y-p2.y) - B.y*(p0.x-p2.x))/AxBy;
    // The bounds are inclusive, so segments that only touch at an endpoint count as intersecting.
    if (u >= 0 && u <= 1 && v >= 0 && v <= 1)
      return true;
    return false;
  }

  public static bool IntersectCirclePolygon(Vector2 circlePos, float circleRadius, Vector2[] polygonVertices) {
    
    // First checks whether any edge, including the closing edge back to vertex 0, comes within the
    // radius.
    for (int i = 0; i < polygonVertices.Length; i++) {
      if (IntersectCircleLineSegment(circlePos, circleRadius,
                                     polygonVertices[i],
                                     polygonVertices[(i+1)%polygonVertices.Length])) {
        return true;
      }
    }
 
    // Otherwise tests whether the centre lies inside by counting crossings of a rightward ray; an
    // odd count means inside.
    Vector2 p = circlePos;
    // The ray stops at x = 10000, so polygon parts beyond that are never crossed.
    Vector2 extreme = new Vector2(10000, circlePos.y);
    float num = 0;
    for (int i = 0; i < polygonVertices.Length; i++) {
      Vector2 p1 = polygonVertices[i];
      Vector2 p2 = polygonVertices[(i+1)%polygonVertices.Length];
      // Only edges with one end above the ray's line and one at or below it count, so a vertex on
      // the ray is crossed once; horizontal edges run along the ray and never count.
      if ((p1.y > p.y) == (p2.y > p.y)) continue;
      if (IntersectLineSegments(p,extreme, polygonVertices[i], polygonVertices[(i+1)%polygonVertices.Length])) {
        num++;
      }
    }
    if (num%2 == 1) {
      return true;
    }
    
    return false;
  }

  public static bool IntersectCircleLineSegment(Vector2 circlePos, float circleRadius, Vector2 segPointA, Vector2 segPointB) {
    Vector2 uppery;
    if (segPointA.y > segPointB.y)
      uppery = segPointA;
    else uppery = segPointB;
    Vector2 lineSegement = (segPointB - segPointA);
    // Projects the centre onto the segment and clamps to the endpoints to get the closest point. A
    // zero-length segment gives dot 0, so the closest point is segPointA.
    float dot = Vector2.Dot(circlePos - segPointA, lineSegement.normalized);
    Vector2 p;
    if (dot < 0) {
      p = segPointA;
    }
    else if (dot > lineSegement.magnitude )
      p = segPointB;
    else {
      p = segPointA + (dot*lineSegement.normalized);
    }
    Vector2 d = circlePos - p;
    if (uppery.Equals(p)) {  // account for the "< 0"ness system to accept equals
      if ((d.magnitude < circleRadius)) {
        return true;
      }
    }
    else if ((d.magnitude <= circleRadius )) {
      return true;
    }
    
    return false;
  }
}
