/*
 * Draws a blood splat with one of seven random frames and a random scale, flips, quarter turn and
 * opacity. Update grows it to full size, then fades it out and sets done when alpha reaches zero.
 */
using System;
using UnityEngine;

public class BloodEffect : CRMovementObject
{
	public Vector2 goal;
	public bool done = false;

	public BloodEffect()
	{
		int ofset = UnityEngine.Random.Range(1, 8);
		this.SetSprite("fx_blood" + ofset);
		this.scale = UnityEngine.Random.Range(0.1f, 0.5f);

		ofset = UnityEngine.Random.Range(0, 100);

		if(ofset > 50)
		{
			this.scaleX = -1;
		}

		ofset = UnityEngine.Random.Range(0, 100);
		
		if(ofset > 50)
		{
			this.scaleY = -1;
		}

		ofset = UnityEngine.Random.Range(0, 100);
		
		if(ofset > 50)
		{
			this.rotation = 90;
		}

		alpha = UnityEngine.Random.Range(0.3f, 0.8f);

		sortZ = 2;
	}

	public void Update()
	{
		if(scale < 1)
		{
			// At 10 per second a splat starting at 0.1 reaches full scale in about 0.09 s; the
			// fade at 1/8 per second takes about 6.4 s from alpha 0.8.
			scale += Time.deltaTime * 10;
		}
		else
		{
			if(alpha > 0)
			{
				alpha -= Time.deltaTime / 8;
			}
			else
			{
				done = true;
			}
		}
	}
}
