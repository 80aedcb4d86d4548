/*
 * Checks the ad flow that runs between a death and a new game when the game starts as "Android":
 * Return on the death screen loads the ad scene, and after its wait scene 0 comes back with a
 * fresh level-one run. A banner appears only once a run has reached level 3. Desktop starts skip
 * all of this, and an ad that cannot load still leads back to the game.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests
{
	[Fact]
	public void OnMobileANewGameAfterDeathGoesThroughTheAdScene()
	{
		Play.Start(1, "Android");
		Play.Die();
		Play.Keys("Return");
		Assert.Equal(Host.SceneIndex("adscene"), Host.loadedLevel);
		Assert.Contains("[placeholder ad", Example.Screen());
		// The 120 frames let the placeholder ad finish, and the checks below show scene 0 back
		// with level 1, no game over and full HP.
		Example.Step("wait:120");
		Assert.Equal(0, Host.loadedLevel);
		Assert.DoesNotContain("[placeholder ad", Example.Screen());
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Null(GameManager.gameOver);
		Assert.Equal(10, Play.Player.HP);
	}

	[Fact]
	public void OnDesktopNothingDiverts()
	{
		Play.Start();
		Play.Die();
		Play.Keys("Return");
		Assert.Equal(0, Host.loadedLevel);
		Assert.Equal(1, GameManager.currentLevel);
		Assert.DoesNotContain("[placeholder", Example.Screen());
	}

	[Fact]
	public void TheBannerShowsFromLevelThreeOnMobile()
	{
		Play.Start(1, "Android");
		// The prefs string is kept so that the second Start resumes from the saved level 3 rather
		// than a new run.
		string prefs = Play.prefs;
		Example.Step("wait:30");
		Assert.DoesNotContain("[placeholder banner", Example.Screen());
		GameManager.currentLevel = 3;
		GameManager.SavdedGame();
		Play.Start(1, "Android", prefs);
		Assert.Equal(3, GameManager.currentLevel);
		Example.Step("wait:60");
		Assert.Contains("[placeholder banner: bannerPlacement at BOTTOM_CENTER]", Example.Screen());
	}

	[Fact]
	public void AnAdThatCannotLoadLeadsBackToTheGame()
	{
		// Not initialized before the ad scene: its error reaches the ad scene at once.
		Play.Start(1, "Android");
		Play.Die();
		Advertisement.failure = "offline";
		Play.Keys("Return");
		Assert.Equal(0, Host.loadedLevel);
		Assert.Null(GameManager.gameOver);

		// Initialized earlier for the banner: no error comes, and no ad is ever ready.
		Play.Start(1, "Android");
		string prefs = Play.prefs;
		GameManager.currentLevel = 3;
		GameManager.SavdedGame();
		Play.Start(1, "Android", prefs);
		Example.Step("wait:60");
		Advertisement.failure = "offline";
		Play.Die();
		Play.Keys("Return");
		Assert.Equal(Host.SceneIndex("adscene"), Host.loadedLevel);
		// With no error arriving, the ad scene stays loaded, and scene 0 returns only after this
		// 300-frame wait.
		Example.Step("wait:300");
		Assert.Equal(0, Host.loadedLevel);
		Assert.Null(GameManager.gameOver);
	}
}
