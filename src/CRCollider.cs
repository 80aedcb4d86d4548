using System;
using UnityEngine;
using Object = System.Object;


/// <summary>
/// Broad-phase grid distance test followed by a box overlap test.
/// </summary>
public class CRCollider: FNode
{

    public bool CheckCollisionWithObject(CRInteractable myObject, CRInteractable otherObject)
    {
        if (myObject.gamePosition != null && otherObject.gamePosition != null)
        {
            //need distance between
            int distanceX = Mathf.Abs(myObject.gamePosition[0] - otherObject.gamePosition[0]);
            int distanceY = Mathf.Abs(myObject.gamePosition[1] - otherObject.gamePosition[1]);


            //need attempt at figuring out the max distance away I need to be
            int desiredDistance = 0;
            // Search radius in grid steps is four times the larger side of the two objects in tiles,
            // e.g. a 32-wide object with 16-pixel tiles checks up to 8 steps away by Manhattan distance.
            if (Mathf.Max(myObject.width, otherObject.width) > Mathf.Max(myObject.height, otherObject.height))
            {
                desiredDistance = (int)(Mathf.Max(myObject.width, otherObject.width) / CRSceneManager.tileWidth) * 4;
            }
            else
            {
                desiredDistance = (int)(Mathf.Max(myObject.height, otherObject.height) / CRSceneManager.tileWidth) * 4;
            }


            if (distanceX + distanceY <= desiredDistance)
            {
                // The box test only runs when both objects are within that Manhattan radius.
                if (myObject.BoundingBox().CheckIntersect(otherObject.BoundingBox()))
                {
                    
                    return true;
                }
            }
        }

        return false;
    }

    public void SolidCollisionWithObject(CRInteractable myObject, CRInteractable otherObject)
    {
    }

    public CRCollider()
    {
    }
}
