using UnityEngine;

public class CollisionManager
{
    /// <summary>
    /// Uses the desired vector of the object being moves to detec collision and slide it onto a correct point.
    /// </summary>
    /// <param name="myObject"></param>
    /// <param name="otherObject"></param>
    /// <param name="startPosition"></param>
    /// <param name="lastPosition"></param>
    /// <returns></returns>
	public static Vector2 GetVectorForCollision(CRObject myObject, CRObject otherObject, Vector2 startPosition, Vector2 lastPosition)
	{
		//difference! lets determine if how far away the object is from the other

		float distance = Vector2.Distance (startPosition, lastPosition);

		if (myObject == null || otherObject == null) {
			return startPosition;
		}

        //check against primary desired vector
        Rect myDesiredBounds = new Rect(startPosition.x - myObject.width / 2.0f, startPosition.y - myObject.height / 2.0f, myObject.width, myObject.height);

        Vector2 result = startPosition;

        bool foundCollision = false;

		// When the target is clear, ten points toward lastPosition are sampled to catch thin
		// obstacles skipped in one step.
		if (myDesiredBounds.CheckIntersect (otherObject.BoundingBox ()) == true) {
            foundCollision = true;
		} else {
			//check other space vectors to if its further than this tile thingo
			if (lastPosition !=  Vector2.zero) {
                int numsteps = 10;

				for (int i = 1; i < numsteps; i++) {
					startPosition = myObject.IntermediatePoint (result, lastPosition, ((i) *.1f));
                    myDesiredBounds = new Rect(startPosition.x - myObject.width / 2.0f, startPosition.y - myObject.height / 2.0f, myObject.width, myObject.height);

                    if (myDesiredBounds.CheckIntersect(otherObject.BoundingBox()) == true)
                    {
                        foundCollision = true;
                        break;
                    }

                    // For moves over half a tile, lastPosition itself is also tested on each step.
                    if (distance > TileManager.TileWidth()/2 ){
                        startPosition = lastPosition;
                        myDesiredBounds = new Rect(startPosition.x - myObject.width / 2.0f, startPosition.y - myObject.height / 2.0f, myObject.width, myObject.height);

                        if (myDesiredBounds.CheckIntersect(otherObject.BoundingBox()) == true)
                        {
                            foundCollision = true;
                            break;
                        }
                    }
                }
			}
		}

		if (foundCollision == true) {
			//measure distance from one way to the other
			float distancex = Mathf.Abs (startPosition.x - myObject.x);
			float distancey = Mathf.Abs (startPosition.y - myObject.y);

			//so if they are both 16x16 items, this should be more efficient and work
			float difference1 = Mathf.Abs(Mathf.Abs(startPosition.x-otherObject.x) - myObject.width/2.0f - otherObject.width/2.0f);
			float difference2 = Mathf.Abs(Mathf.Abs(startPosition.y-otherObject.y) - myObject.height/2.0f - otherObject.height/2.0f);

			// Pushes outward along x so the edges just touch; equal gaps on both axes leave the
			// result unchanged.
			if (difference1 < difference2) {
				if (otherObject.x < startPosition.x && Mathf.Abs (startPosition.x - otherObject.x) < myObject.width / 2.0f + otherObject.width / 2.0f) {
					// The pushed coordinate is taken from the obstacle, while the other coordinate
					// stays at the original target.
					result.x = otherObject.x + otherObject.width / 2.0f + myObject.width / 2.0f;
					return result;
				}
				if (otherObject.x > startPosition.x && Mathf.Abs (startPosition.x - otherObject.x) < myObject.width / 2.0f + otherObject.width / 2.0f) {
					result.x = otherObject.x - otherObject.width / 2.0f - myObject.width / 2.0f;
					return result;
				}
			}

			if (difference2 < difference1) {
				if (otherObject.y < startPosition.y && Mathf.Abs (startPosition.y - otherObject.y) < myObject.height / 2.0f + otherObject.height / 2.0f) {
					result.y = otherObject.y + otherObject.height / 2.0f + myObject.height / 2.0f;
					return result;
				}
				if (otherObject.y > startPosition.y && Mathf.Abs (startPosition.y - otherObject.y) < myObject.height / 2.0f + otherObject.height / 2.0f) {
					result.y = otherObject.y - otherObject.height / 2.0f - myObject.height / 2.0f;
					return result;
				}
			}
        }

        return result;
	}

}
