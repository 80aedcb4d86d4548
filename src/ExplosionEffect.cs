/*
 * Spawns two groups of white gas particles at one point: 20 to 29 cloud puffs that spread out
 * diagonally and 10 to 19 risers that drift upward. Update moves each particle by ten times its
 * goal per second and spins it. It removes particles whose animation reports complete, and
 * complete turns true once both groups are empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionEffect
{
	public bool complete = false;

	private List<FXObject> cloud;
	private List<FXObject> risers;

	public ExplosionEffect (Vector2 v)
	{
		cloud = new List<FXObject>();
		risers = new List<FXObject>();
		int numParticles = Random.Range(20, 30);
		for(int i = 0; i < numParticles; i++)
		{
			FXObject f = new FXObject();
			f.CallWhiteGas();
			f.alpha = Random.Range(0.1f, 0.5f);
			f.SetSpeed(8);
			// x runs 0 to 5 and y is 6 minus x, so each puff's speeds sum to 6 in size; for
			// example x = 2 gives y = 4, then a coin flip reverses each sign.
			f.goal.x = Random.Range(0, 6);
			f.goal.y = 6-f.goal.x;
			if(Random.Range(0, 100) > 50)
			{
				f.goal.x *= -1;
			}
			if(Random.Range(0, 100) < 50)
			{
				f.goal.y *= -1;
			}
			f.SetPosition(v);
			TileManager.GetActiveContainer().AddChild(f);
			f.sortZ = 99999;
			SpecialFX.runSpecialEffect(f);
			cloud.Add(f);
		}
		numParticles = Random.Range(10, 20);
		for(int i = 0; i < numParticles; i++)
		{
			FXObject f = new FXObject();
			f.CallWhiteGas();
			f.alpha = Random.Range(0.1f, 0.8f);
			f.SetSpeed(10);
			// x runs -3 to 2 and y runs 4 to 7, so risers always move up.
			f.goal.x = Random.Range(-3, 3);
			f.goal.y = Random.Range(4, 8);
			f.SetPosition(v);
			TileManager.GetActiveContainer().AddChild(f);
			f.sortZ = 99999;
			SpecialFX.runSpecialEffect(f);
			risers.Add(f);
		}
	}

	public void Update()
	{
		for(int i = 0; i < cloud.Count; i++)
		{
			cloud[i].x += cloud[i].goal.x * 10 * Time.deltaTime;
			cloud[i].y += cloud[i].goal.y * 10 * Time.deltaTime;
			// The spin rate follows the particle's x coordinate rather than its velocity, so
			// particles further right spin faster.
			cloud[i].rotation += cloud[i].x * Time.deltaTime;

			if(cloud[i].isComplete)
			{
				cloud[i].RemoveAllChildren();
				cloud[i].RemoveFromContainer();
				cloud.RemoveAt(i);
				// The break removes at most one particle per group each frame, and particles later
				// in the list skip their move that frame.
				break;
			}
		}

		for(int i = 0; i < risers.Count; i++)
		{
			risers[i].x += risers[i].goal.x * 10 * Time.deltaTime;
			risers[i].y += risers[i].goal.y * 10 * Time.deltaTime;
			risers[i].rotation -= risers[i].x * Time.deltaTime;
			if(risers[i].isComplete)
			{
				risers[i].RemoveAllChildren();
				risers[i].RemoveFromContainer();
				risers.RemoveAt(i);
				break;
			}
		}

		if(risers.Count == 0 && cloud.Count == 0)
		{
			complete = true;
		}
	}
}
