/*
 * Unit checks of the collision helpers on hand-built boxes: swept movement against thin obstacles,
 * overlap between objects in different grid cells, collinear segment intersection, and knockback
 * with a zero-length direction.
 */
using UnityEngine;
using Xunit;

public class CollisionTests
{
	/// <summary>
	/// Builds a square CRInteractable at (x, y) whose width and height are both size.
	/// </summary>
	static CRInteractable Box(float x, float y, float size)
	{
		CRInteractable o = new CRInteractable();
		o.x = x;
		o.y = y;
		o.width = size;
		o.height = size;
		return o;
	}

	[Fact]
	public void AMoveFindsAThinObstacleBetweenItsEnds()
	{
		CRInteractable mover = Box(0f, 0f, 0.16f);
		// A short move: samples every tenth of the way from the target (0,0) back to (8,0).
		Vector2 pushed = CollisionManager.GetVectorForCollision(mover, Box(1.6f, 0.1f, 0.16f), Vector2.zero, new Vector2(8f, 0f));
		// The 0.16-high boxes overlap by 0.16 - 0.1 = 0.06 on y, so the push is -0.06, checked to
		// four decimal places.
		Assert.Equal(-0.06f, pushed.y, 4);
		// A long move: the samples between the ends are still tested, not only the far end.
		pushed = CollisionManager.GetVectorForCollision(mover, Box(50f, 0.1f, 0.16f), Vector2.zero, new Vector2(100f, 0f));
		Assert.NotEqual(0f, pushed.y);
	}

	[Fact]
	public void ASmallObjectOverlapsALargeOneInAnotherCell()
	{
		CRInteractable small = Box(16f, 0f, 8f);
		small.gamePosition = new[] { 1, 0 };
		CRInteractable large = Box(48f, 0f, 64f);
		large.gamePosition = new[] { 3, 0 };
		// The cells [1,0] and [3,0] differ, yet a collision is expected, so the check must not be
		// limited to objects that share a cell.
		Assert.True(new CRCollider().CheckCollisionWithObject(small, large));
	}

	[Fact]
	public void CollinearSegmentsMeetOnlyWhereTheyOverlap()
	{
		// Both pairs lie on the x axis. 0..1 and 2..3 are disjoint, while 0..2 and 3..1 share
		// 1..2, and the reversed order of the second pair's ends must not matter.
		Assert.False(VectorUtils.SegmentsIntersect(new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0), new Vector2(3, 0)));
		Assert.True(VectorUtils.SegmentsIntersect(new Vector2(0, 0), new Vector2(2, 0), new Vector2(3, 0), new Vector2(1, 0)));
	}

	[Fact]
	public void KnockbackFromTheObjectsOwnPositionMovesNothing()
	{
		CRMovementObject o = new CRMovementObject();
		// Knockback taken from the object's own position has zero length, so the desired position
		// must stay at zero.
		o.AddKnockbackByVector(o.GetPosition(), 1f);
		o.ApplyKnockback();
		Assert.Equal(Vector2.zero, o.GetDesiredPosition());
	}
}
