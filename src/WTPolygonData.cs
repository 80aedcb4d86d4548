/*
 * Holds a polygon's vertices and keeps polygonTriangles in step: every assignment to
 * polygonVertices, including the constructor's, triangulates again through FPUtils.Triangulate.
 */
using UnityEngine;

public class WTPolygonData {

  public bool shouldUseSmoothSphereCollisions = false;

  public int[] polygonTriangles { get; private set;}
  private Vector2[] polygonVertices_;
  
  public WTPolygonData(Vector2[] vertices) {
    polygonVertices = vertices;
  }

  public Vector2[] polygonVertices {
    get { return polygonVertices_; }
    set { polygonVertices_ = value; 
          polygonTriangles = FPUtils.Triangulate(polygonVertices_);
        }
  }
}
