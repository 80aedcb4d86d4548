/*
 * A sprite object holding named animation slots and two still frames. Each Set method builds a
 * fresh CRAnimation from a base name and frame count; idle loops, while dead, jump, pickup and
 * attack play once and stop. Pickup advances every 6 counted frames instead of the default 8.
 */
using UnityEngine;


public class GameSprite : CRObject {


	public FAtlasElement hold;
	public FAtlasElement stand;

	public CRAnimation idle;
	public CRAnimation jump;

    public CRAnimation pickup;
    public CRAnimation attack;

    public Vector2 orign;

    public CRAnimation dead;

	/// <summary>
	/// Which slot plays is left to callers; nothing here sets it.
	/// </summary>
	public CRAnimation currentAnimation;


    public void SetDead(string str, int frames)
    {
        dead = new CRAnimation();
        dead.SetupAnimation(str, frames, false);
    }

    public void SetHold(string str)
	{
        hold = Futile.atlasManager.GetElementWithName(str);
    }

    public void SetJump(string str, int frames)
	{
		jump = new CRAnimation ();
		jump.SetupAnimation (str, frames, false);
	}

    public void SetPickup(string str, int frames)
    {
        pickup = new CRAnimation();
        pickup.SetupAnimation(str, frames, false);
        pickup.speed = 6;
    }

    public void Setattack(string str, int frames)
    {
        attack = new CRAnimation();
        attack.SetupAnimation(str, frames, false);
    }

    public void SetIdle(string str, int frames)
	{
		idle = new CRAnimation ();
		idle.SetupAnimation (str, frames, true);
	}

	public void SetStand(string str)
	{
		stand = Futile.atlasManager.GetElementWithName(str);
	}
}
