/*
 * Draws an atlas image as a trapezoid centred on the sprite's origin: the full width along the
 * bottom, with the top edge inset from each side. The constructor stores the size and reserves
 * three triangle facets. PopulateRenderLayer writes those triangles' positions, UVs and colours
 * into this sprite's slot of the render layer. Refresh marks the mesh dirty so the render layer is
 * filled again from the current public field values.
 */
using UnityEngine;

public class FTrapezoidSprite:FSprite {
    public float trapezoidWidth;
    public float trapezoidHeight;
    public float insetFromSide;
    
    public FTrapezoidSprite(string imageName, float width, float height, float inset) {
        trapezoidWidth = width;
        trapezoidHeight = height;
        insetFromSide = inset;
        
        // Three triangle facets give the nine vertex slots that PopulateRenderLayer fills.
        Init(FFacetType.Triangle, Futile.atlasManager.GetElementWithName(imageName), 3);

        _isAlphaDirty = true;
        UpdateLocalVertices();
    }

    public void Refresh() {
        _isMeshDirty = true;
    }

    override public void PopulateRenderLayer() {
        // Writes only while the sprite has a facet slot in a render layer; each facet takes three
        // vertices, so the sprite owns the nine slots from index0 on.
        if (_isOnStage && _firstFacetIndex != -1) {
            _isMeshDirty = false;

            int index0 = _firstFacetIndex * 3;

            Vector3[] verticeArray = _renderLayer.vertices;
            Vector2[] uvArray = _renderLayer.uvs;

            Vector2[] localVertices = new Vector2[5];
            Vector2[] uvs = new Vector2[5];
            Color[] colors = _renderLayer.colors;
            
            // Five points form a fan around the bottom midpoint, giving the triangles 0-1-2, 1-2-3
            // and 2-3-4. Example: width 100, height 40, inset 20 gives (-50,-20), (-30,20),
            // (0,-20), (30,20), (50,-20) after centring.
            localVertices[0] = new Vector2(0, 0);
            localVertices[1] = new Vector2(insetFromSide, trapezoidHeight);
            localVertices[2] = new Vector2(trapezoidWidth/2, 0);
            localVertices[3] = new Vector2(trapezoidWidth - insetFromSide, trapezoidHeight);
            localVertices[4] = new Vector2(trapezoidWidth, 0);

            for (int i = 0; i < 5; i++) {
                localVertices[i].x -= trapezoidWidth/2;
                localVertices[i].y -= trapezoidHeight/2;
            }
            
            // The trapezoid's top corners map to the image's top corners, so the whole image width
            // is squeezed into the shorter top edge; the bottom midpoint takes the UV halfway
            // across, measured with the top edge's UV width.
            float uvWidth = _element.uvTopRight.x - _element.uvTopLeft.x;
            uvs[0] = new Vector2(_element.uvBottomLeft.x, _element.uvBottomLeft.y);
            uvs[1] = new Vector2(_element.uvTopLeft.x, _element.uvTopLeft.y);
            uvs[2] = new Vector2(_element.uvBottomLeft.x + uvWidth/2, _element.uvBottomLeft.y);
            uvs[3] = new Vector2(_element.uvTopRight.x, _element.uvTopRight.y);
            uvs[4] = new Vector2(_element.uvBottomRight.x, _element.uvBottomRight.y);

            for (int i = 0; i < 9; i++) {
                colors[index0 + i] = _alphaColor;
            }
            
            //triangle 1
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0], localVertices[0],0);
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0 + 1], localVertices[1],0);
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0 + 2], localVertices[2],0);
            
            //trangle 2
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0 + 3], localVertices[1],0);
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0 + 4], localVertices[2],0);
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0 + 5], localVertices[3],0);
            
            //triangle 3
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0 + 6], localVertices[2],0);
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0 + 7], localVertices[3],0);
            _concatenatedMatrix.ApplyVector3FromLocalVector2(ref verticeArray[index0 + 8], localVertices[4],0);
            
            //triangle 1
            uvArray[index0] = uvs[0];
            uvArray[index0 + 1] = uvs[1];
            uvArray[index0 + 2] = uvs[2];
            
            //triangle 2
            uvArray[index0 + 3] = uvs[1];
            uvArray[index0 + 4] = uvs[2];
            uvArray[index0 + 5] = uvs[3];
            
            //triangle 3
            uvArray[index0 + 6] = uvs[2];
            uvArray[index0 + 7] = uvs[3];
            uvArray[index0 + 8] = uvs[4];
            
            _renderLayer.HandleVertsChange();
        }
    }
}
