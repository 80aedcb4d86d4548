/*
 * A map hazard that switches between an inactive and an active sprite each time its turn timer
 * runs out, shaking on each switch. With a positive expiration it counts down cycles, may switch
 * to a looping secondary animation near the end, and then flags itself for removal, which
 * TileManager carries out.
 */
using System;
using UnityEngine;

public class Trap : CRObject
{
	public string name;

	public string secondaryAnim;

	public int[] spot;

	public bool noHurtOnFire;

	public CRAnimation anim;

	public string sprite0;

	public string sprite1;

	public bool active;

	public float timer;

	public float timerOG;

	public int activeRounds;

	public bool PLEASEDELETE;

	public int power;

	public Trap(string inactiveString, string activeString, int cooldown, int damage)
	{
		sprite0 = inactiveString;
		sprite1 = activeString;
		SetSprite(sprite0);
		timerOG = cooldown;
		timer = cooldown;
		power = damage;
		spot = new int[2];
	}

	public void SetExpiration(int turns)
	{
		activeRounds = turns;
	}

	public void Animate()
	{
		if (anim != null)
		{
			anim.RunAnimation(this);
		}
	}

	public void UpdateTimer()
	{
		// The timer counts calls, not seconds: with a cooldown of 3, the trap toggles on every
		// third UpdateTimer.
		timer -= 1f;
		if (timer <= 0f)
		{
			timer = timerOG;
			if (activeRounds > 0)
			{
				activeRounds--;
				if (activeRounds <= 0)
				{
					PLEASEDELETE = true;
				}
				if (secondaryAnim != null)
				{
					// secondaryAnim has the form name,speed,threshold. Once the remaining rounds
					// fall to the threshold, a looping animation starts and the field is cleared
					// so this setup runs only once.
					string[] array = secondaryAnim.Split(',');
					int num = int.Parse(array[2]);
					if (activeRounds <= num)
					{
						anim = new CRAnimation();
						anim.SetupAnimation(array[0], int.Parse(array[1]), loops: true);
						secondaryAnim = null;
					}
				}
			}
			// Without both sprite names the trap still expires but never toggles.
			if (!(sprite0 != null) || !(sprite1 != null))
			{
				return;
			}
			if (active)
			{
				active = false;
				SetElement(Futile.atlasManager.GetElementWithName(sprite0));
				SpecialFX.ShakeObject(this, 1f);
			}
			else
			{
				active = true;
				SetElement(Futile.atlasManager.GetElementWithName(sprite1));
				SpecialFX.ShakeObject(this, 1f);
			}
		}
	}
}
