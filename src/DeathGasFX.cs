/*
 * Draws a black gas puff that moves in a straight line along the direction from origin to goal, at
 * a speed fixed when it is created, and animates. A purple, solid-coloured halo child copies the
 * puff's current frame. The goal only sets the direction, so the puff keeps going past it.
 */
using System;
using UnityEngine;

public class DeathGasFX : FXObject
{
	CRObject halo;
	Vector2 desiredPosition;

	Vector2 start;
	Vector2 direction;

	float rotspeed = 80;
	float movespeed = 25;

	public DeathGasFX(Vector2 origin, Vector2 goal)
	{
		if(goal.x < origin.x)
		{
			rotation *= -1;
		}

		this.CallBlackGas();

		halo = new CRObject();
		halo.SetSprite(sprite.element.name);
		halo.alpha = 0.4f;
		halo.scale = 1.3f;
		halo.isVisible = false;
		halo.MoveToBack();
		halo.SetShader(FShader.SolidColored);
		halo.SetColor(HexToColor("76428a"));

		movespeed += UnityEngine.Random.Range(0f, 15f);

		this.AddChild(halo);

		speed += UnityEngine.Random.Range(-0.5f, 0.5f);

		start = origin;
		direction = goal;

		int off = UnityEngine.Random.Range(0, 100);

		if(off > 50)
		{
			this.scaleX = -1;
		}

		off = UnityEngine.Random.Range(0, 100);
		
		if(off > 50)
		{
			this.scaleY = -1;
		}
	}

	public void Update()
	{
		// A zero desiredPosition means not yet started, so the first Update takes the current
		// position; a puff placed exactly at (0,0) takes it again each frame.
		if(desiredPosition == Vector2.zero)
		{
			desiredPosition = this.GetPosition();
		}

		// Start and goal never change, so the angle is constant: a goal 10 units straight up gives
		// pi/2 and all movement in y at movespeed, between 25 and 40 per second.
		float angle = Mathf.Atan2(direction.y - start.y, direction.x -start.x);
		float _velocityX = Mathf.Cos(angle) * movespeed;
		float _velocityY = Mathf.Sin(angle) * movespeed;
		
		desiredPosition.x += _velocityX * Time.deltaTime;
		desiredPosition.y += _velocityY * Time.deltaTime;
		
		// The drawn position is floored to whole units, while desiredPosition keeps the fraction
		// so slow motion still adds up.
		this.x = Mathf.Floor(desiredPosition.x);
		this.y = Mathf.Floor(desiredPosition.y);

		this.animate();

		// Keeps the halo on the same animation frame as the puff.
		if(halo.GetElement().name != this.sprite.element.name)
		{
			halo.SetElement(Futile.atlasManager.GetElementWithName(this.sprite.element.name));
		}

	}
}
