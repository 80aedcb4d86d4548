/*
 * Plays an actor's death in stages, one step per Update call. While actor.miscData counts down by
 * one per frame the sprite is drawn solid black. Then a medium explosion is spawned once, and from
 * its halfway frame the actor is removed and gas puffs rise, after which done is set. A held item
 * goes to ActorManager as a drop once; actor must be set before Update runs.
 */
using UnityEngine;

public class DeathEffect
{
	public Item item;
	public CRActor actor;
	
	private FXObject effect;
	
	public bool done = false;

	public void Update()
	{
		if(actor.miscData > 0)
		{
			actor.miscData -= 1;
			// Checks the current shader so the swap to solid black happens only once.
			if(actor.GetGameSprite().GetShader() != FShader.SolidColored)
			{
				actor.GetGameSprite().SetShader(FShader.SolidColored);
				actor.GetGameSprite().SetColor(Color.black);
			}
		}
		else
		{
			if(effect == null)
			{
				effect = new FXObject();
				effect.CallMediumExplode();
				effect.SetPosition(actor.GetPosition());
				effect.sortZ = actor.sortZ + 21;
				TileManager.GetActiveContainer().AddChild(effect);
				SpecialFX.runSpecialEffect(effect);

				int off = UnityEngine.Random.Range(0, 100);

				if(off > 50)
				{
				effect.scaleX = -1;
				}

				off = UnityEngine.Random.Range(0, 100);
				
				if(off > 50)
				{
					effect.scaleY = -1;
				}

				actor.RemoveAllChildren();
			}
			else
			{
				// Waits for the explosion's halfway frame: with 10 frames, gas starts at frame
				// index 4.
				if(effect.frameIndex >= (effect.numFrames/2) - 1)
				{
					{
						// Makes 4 to 7 puffs, each starting within -2..2 of the actor's x and
						// heading 8 to 15 units up and -8 to 7 sideways.
						int numToMake = UnityEngine.Random.Range(4, 8);
						for(int i = 0; i < numToMake; i++)
						{
							Vector2 origin = actor.GetPosition();
							origin.x += UnityEngine.Random.Range(-2,3); 

							Vector2 goal = origin;
							goal.y += UnityEngine.Random.Range(8,16); 
							goal.x += UnityEngine.Random.Range(-8, 8);

							DeathGasFX death = new DeathGasFX(origin, goal);
							actor.RemoveAllChildren();
							actor.RemoveFromContainer();
							death.SetPosition(origin);
							TileManager.GetActiveContainer().AddChild(death);
							death.sortZ = actor.sortZ + 20;
							done = true;
							SpecialFX.AddDeathGas(death);

							if(item != null)
							{
								ActorManager.AddItemDrop(item);
								item = null;
							}
						}
					} 
				}
			}
		}
	}
}
