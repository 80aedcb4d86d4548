/*
 * Stores an explosion's position, target container and drift width. update lowers a timer by 0.1
 * per call, resets it from amount plus a random part, and sets complete once completed exceeds
 * amount.
 */
using UnityEngine;

public class ExplosionObject : FNode {

	public float drift = 0;
	public float amount = 0;
	public float completed = 0;
	public bool complete = false;

	private float timer = 0;

	private Vector2 position;
	private FContainer thingToExplode;

	public ExplosionObject (Vector2 v, FContainer parent, float amt, float width)
	{
		this.thingToExplode = parent;

		this.position = v;
		this.drift = width;
		this.amount = amt;
		// amount is zeroed right after assignment, so the amt argument does not survive and
		// complete follows only whether completed is above zero.
		amount = 0;
	}

	public void update()
	{
		if(this.completed > this.amount)
		{
			complete = true;
			return;
		}

		timer -= 0.1f;
		if(timer < 0)
		{
			// The reset value is 0.05 times amount plus up to 0.2.
			timer = 0.05f * amount + Random.Range(0, 0.2f);
		}
	}
}
