/*
 * Advances positions by one frame of movement, scaling each step by Time.deltaTime so speeds are
 * in units per second. Some methods move a CRObject in place, while others return a moved copy of
 * a Vector2 for the caller to apply.
 */
using UnityEngine;

public class CRMover : FNode
{	
	public Vector2 GetMovementVectorByAngle(Vector2 start, float objectRotation, float speed) {
		// The degrees are converted to radians, and y uses the negated angle: 90 degrees at speed
		// 100 with a 0.02 s frame leaves x unchanged and lowers y by 2.
		float rotationRadians = objectRotation * Mathf.PI / 180;
		
		start.x = start.x + speed * Time.deltaTime * Mathf.Cos(rotationRadians);
		start.y = start.y + speed * Time.deltaTime * Mathf.Sin(-rotationRadians);
		
		return start;
	}

	public static void ArcMovementBetweenPoints(CRObject ob, Vector2 start, Vector2 end, float radius, float spd) {
		float angle = 80f;
		
		float speedX = Mathf.Cos(angle) * spd;
		float speedY = Mathf.Sin(angle) * spd;
		
		ob.x += speedX * Time.deltaTime;
		ob.y += speedY * Time.deltaTime;
	}

	public static void StraightLineBetweenTwoPoints(CRObject ob, Vector2 start, Vector2 direction, float spd, bool clampDestination) {
		// Heading from start toward the target point, split into x and y parts so the step along
		// the line equals spd per second.
		float angle = Mathf.Atan2(direction.y - start.y, direction.x - start.x);
		
		float speedX = Mathf.Cos(angle) * spd;
		float speedY = Mathf.Sin(angle) * spd;
		
		ob.x += speedX * Time.deltaTime;
		ob.y += speedY * Time.deltaTime;

		// An axis is clamped only after the object passes the target while moving toward it, and
		// an axis where target equals start is never clamped.
		if (clampDestination) {
			if (direction.x > start.x && ob.x > direction.x) {
				ob.x = direction.x;
			} else if (direction.x < start.x && ob.x < direction.x) {
				ob.x = direction.x;
			}
			
			if (direction.y > start.y && ob.y > direction.y) {
				ob.y = direction.y;
			} else if (direction.y < start.y && ob.y < direction.y) {
				ob.y = direction.y;
			}
		}
	}
	
	public static Vector2 GetPointStraightLineBetweenTwoPoints(Vector2 start, Vector2 direction, float spd) {		
		Vector2 start2 = new Vector2(start.x, start.y);

		float angle = Mathf.Atan2(direction.y - start.y, direction.x - start.x);

		float speedX = Mathf.Cos(angle) * spd;
		float speedY = Mathf.Sin(angle) * spd;

		start2.x += speedX * Time.deltaTime;
		start2.y += speedY * Time.deltaTime;

		return start2;
	}
	
	public Vector2 GetMovementVectorBetweenTwoPoints(Vector2 start, Vector2 end, float speed) {
		float rotationRadians = getAngle(start,end);
		
		start.x = start.x + speed * Time.deltaTime * Mathf.Cos(rotationRadians);
		start.y = start.y + speed * Time.deltaTime * Mathf.Sin(-rotationRadians);
		
		return start;
	}
}
