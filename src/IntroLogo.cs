/*
 * Plays a one-shot logo animation each frame until it finishes or the player presses any key or
 * the left mouse button, then detaches itself and reloads the current level.
 */
using UnityEngine;

public class IntroLogo : FContainer
{
	private CRObject logo;

	private CRAnimation animation;

	public IntroLogo()
	{
		logo = new CRObject("intro_logo1");
		AddChild(logo);
		animation = new CRAnimation();
		animation.SetupAnimation("intro_logo", 15, loops: false);
		ListenForUpdate(Update);
	}

	public void Clear()
	{
		RemoveListenForUpdate();
		RemoveAllChildren();
		RemoveFromContainer();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Update()
	{
		animation.RunAnimation(logo);
		if (Input.GetMouseButton(0) || Input.anyKey || animation.Done())
		{
			if (Input.GetMouseButton(0))
			{
				// A mouse press that skips the logo switches the HUD into touch-screen mode.
				UI_Hud.TOUCHSCREEN = true;
			}
			Clear();
		}
	}
}
