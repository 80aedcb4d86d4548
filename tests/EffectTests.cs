/*
 * Drives visual effects through frames on a started game: how long a colour flash lasts, a single
 * emote on an actor hit twice while dying, the ui_triangle HUD items returning after a hide and
 * show, and the frame order of a backward animation.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
	[Fact]
	public void AFlashLastsItsWholeTime()
	{
		Play.Start();
		Play.Alone();
		CRObject sprite = Play.Player.GetGameSprite();
		// A flash of time 1 lasts 1/6 s, 10 frames.
		SpecialFX.FlashObject(sprite, Color.white, 1f);
		Example.Frames(8);
		Assert.Equal(FShader.SolidColored, sprite.GetShader());
		// At frame 8 the flash is still on, and by frame 12 it has ended, which bounds the
		// 10-frame length from both sides.
		Example.Frames(4);
		Assert.NotEqual(FShader.SolidColored, sprite.GetShader());
	}

	[Fact]
	public void AnActorHitAgainWhileDyingShowsOneSkull()
	{
		Play.Start();
		Play.Alone();
		CRActor e = GameManager.SpawnActor("actor_axolotl", Play.Tile[0] + 1, Play.Tile[1]);
		e.HP = 1;
		ActorManager.DamageActor(1, e);
		ActorManager.DamageActor(1, e);
		int emotes = 0;
		// Counts the Emote children in the actor's container, and a second hit during dying must
		// not add another.
		for (int i = 0; i < e.container.GetChildCount(); i++)
		{
			if (e.container.GetChildAt(i) is Emote)
			{
				emotes++;
			}
		}
		Assert.Equal(1, emotes);
	}

	[Fact]
	public void TheHeartsComeBackWhenTheHudIsShownAgain()
	{
		Play.Start();
		UI_Hud.HideUIGO();
		Example.Frames(2);
		Assert.DoesNotContain("ui_triangle", Example.Screen());
		UI_Hud.ShowUIGO();
		Example.Frames(2);
		Assert.Contains("ui_triangle x10", Example.Screen());
	}

	[Fact]
	public void ABackwardAnimationStartsOnItsLastFrame()
	{
		Play.Start();
		CRAnimation anim = new CRAnimation();
		anim.SetupAnimation("fx_test", 3, false);
		anim.SetAnimationDirection(-1);
		CRObject o = new CRObject("fx_test1");
		// Nine runs of a three-frame backward animation leave fx_test3 showing and the animation
		// not done.
		for (int i = 0; i < 9; i++)
		{
			anim.RunAnimation(o);
		}
		Assert.Equal("fx_test3", o.GetElement().name);
		Assert.False(anim.Done());
	}
}
