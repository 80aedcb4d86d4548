/*
 * Shows a speech-bubble emote that opens through a five-frame animation. The icon named in the
 * constructor grows in vertically from the fourth frame on. The 0.75-second timer only runs after
 * frame 2, so Done turns true about three quarters of a second after the bubble opens.
 */
using UnityEngine;

public class Emote : CRObject
{
	public CRActor owner;

	private CRObject icon;
	private CRAnimation anim;

	public float timer = 0.75f;
	private float up = 2;

	public Emote(string str)
	{
		SetSprite("fx_emotebubble1");

		anim = new CRAnimation();
		anim.SetupAnimation("fx_emotebubble", 5, false);
		anim.speed = 3;

		icon = new CRObject();
		icon.SetSprite(str);
		this.AddChild(icon);
		icon.scaleY = 0;
	}

	public void Update()
	{
		anim.RunAnimation(this);
		if(anim.GetCurrentIndex() >= 3 && icon.scaleY < 1)
		{
			icon.scaleY += Time.deltaTime * 10;
			if(icon.scaleY > 1)
			{
				icon.scaleY = 1;
			}
		}

		if(timer > 0)
		{
			if(anim.GetCurrentIndex() > 2)
			{
				timer -= Time.deltaTime;
			}
		}
	}

	public bool Done()
	{
		if(timer <= 0)
		{
			return true;
		}

		return false;
	}
}
