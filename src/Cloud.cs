/*
 * Draws a faint background cloud using one of seven sprites, which moves right at a random integer
 * speed from 10 to 49. When the actor at index 0 exists, the cloud starts left of that actor's
 * view, and Update keeps its goal one screen width ahead of the actor. Without that actor it
 * crosses the screen from the left edge to the right edge. Done reports once it has passed its
 * goal or fallen too far behind.
 */
using System;
using UnityEngine;

public class Cloud : CRMovementObject
{
	public Cloud()
	{
		int off = UnityEngine.Random.Range(1, 8);
		this.SetSprite("cloud" + off);

		alpha = UnityEngine.Random.Range(0.1f, 0.25f);
			if(ActorManager.getActorAtIndex(0) != null)
			{
				Vector2 p = ActorManager.getActorAtIndex(0).GetPosition();
				p.x = p.x - Futile.screen.halfWidth - (width / 2);
				SetPosition(p);
				// The vertical offset can reach a full screen height, plus half the cloud, above
				// or below the actor.
				y += UnityEngine.Random.Range(-Futile.screen.height - (height / 2), Futile.screen.height + (height / 2));
				x += UnityEngine.Random.Range(-Futile.screen.halfWidth, 0 );
				goalPosition = new Vector2(ActorManager.getActorAtIndex(0).x + Futile.screen.width, y);
			}
			else
			{
				x = -Futile.screen.halfWidth - (width / 2);
				y = UnityEngine.Random.Range(-Futile.screen.height/2, Futile.screen.height/2);
				goalPosition = new Vector2(Futile.screen.width/2 + (width / 2), y);
			}

		SetDesiredPosition(GetPosition());
		
		SetMaxSpeed(UnityEngine.Random.Range(10, 50));
		// Acceleration equals the top speed, so the cloud reaches full speed after about one
		// second.
		SetAccelleration(GetMaxSpeed());
	}

	public bool Done()
	{
		if(ActorManager.getActorAtIndex(0) == null)
		{
			if(x > Futile.screen.halfWidth + (width) / 2)
			{
				return true;
			}
		}
		else
		{
			// Done also covers the player outrunning the cloud: it counts as done once it lags
			// more than half a screen plus a full screen width behind the actor.
			if(x >= goalPosition.x || x < ActorManager.getActorAtIndex(0).x - Futile.screen.halfWidth - Futile.screen.width)
			{
				return true;
			}
		}

		return false;
	}

	public void Update()
	{
		if(ActorManager.getActorAtIndex(0) != null)
		{
			goalPosition = new Vector2(ActorManager.getActorAtIndex(0).x + Futile.screen.width, y);
		}
		straightLineTOwardsPoint(goalPosition, GetPosition());

		ApplySpeedsToDesiredPosition();
		SetAtDesiredPosition();
	}
}
