/*
 * Unity entry component whose Start may hand over to the ad scene, then sets the invariant
 * culture, sizes the Futile stage to a low native width, loads the sprite atlas and fonts, and
 * shows the first page. Static fields hold the single current page and the tile and scale values
 * other code reads. switchToNewScene swaps pages on Futile's stage. shouldPlayAd, set elsewhere,
 * makes the next Start load the ad scene and return before any of the setup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Monetization;

using System.Collections;
using System.Collections.Generic;
using System.Globalization;



public class CRSceneManager : MonoBehaviour {



	/// <summary>
	/// Pixel size of one tile; CRCollider divides object sizes by it to get its grid search radius.
	/// </summary>
	public static float tileWidth=16.0f;
	/// <summary>
	/// Whole-number zoom factor chosen in Start: screen width over nativewidth, rounded down.
	/// </summary>
	public static int diviser=1;
	public static float nativewidth=240.0f;

	public static FContainer currentScene;
	public static CRSceneManager instance;
	public static bool playedINtro;


    public static bool shouldPlayAd;

    public string placementId = "bannerPlacement";

    //show banner ad, and make sure it has configured positioned
    System.Collections.IEnumerator ShowBannerWhenReady()
    {
        // Checks every half second until the banner placement is ready, then docks the banner at
        // the bottom centre.
        while (!Advertisement.IsReady(placementId))
        {
            yield return new WaitForSeconds(0.5f);
        }

        Advertisement.Banner.SetPosition(BannerPosition.BOTTOM_CENTER);

        Advertisement.Banner.Show(placementId);
    }

    // Use this for initialization
    void Start () {

        // Makes number formatting and parsing use invariant rules whatever the device locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        //debug
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (shouldPlayAd)
            {
                // Cleared before leaving so a later Start runs the normal setup instead of loading
                // the ad scene again.
                shouldPlayAd = false;
                SceneManager.LoadScene("adscene");
                SceneManager.UnloadScene(0);

                return;
            }
            else
            {
                // Ads are initialised and the banner shown only past level 2.
                if (GameManager.currentLevel > 2)
                {
                    //fire that ad!
                    string myId = AdManager.GetProperGameId();
                    Advertisement.Initialize(myId, AdManager.testMode);
                    Monetization.Initialize(myId, AdManager.testMode);

                    StartCoroutine(ShowBannerWhenReady());
                }
            }
        }


    // A page left over from an earlier load of this scene is torn down before Futile is set up
    // again.
    if (currentScene != null) {
			currentScene.RemoveAllChildren ();
			currentScene.RemoveFromContainer ();
			currentScene = null;
		}

		instance = this;

        Cursor.visible = false;

        //ZOOM
        float desiredScreenWidth = nativewidth;

        //(keep at least 240)

        FutileParams fp = new FutileParams (true, true, false, false);

		// Scale is screen width over nativewidth when that is at least 1: a 1000-pixel screen
		// gives about 4.17, the int casts make it 4, and the resolution level becomes 1000/4 = 250
		// wide.
		float scale = 1.0f; //zoomInLevel
		if (Screen.width / desiredScreenWidth >= 1) {
			scale = Screen.width / desiredScreenWidth;
		}

			fp.AddResolutionLevel (Screen.width/(int)scale, 1.0f, 1.0f, "");
			diviser=(int)scale;

        fp.origin = new Vector2(0.5f, 0.5f);

        Futile.instance.Init (fp);

        Futile.atlasManager.LoadAtlas("Art/sprites");


        Futile.atlasManager.LoadImage( "Font/munro");
		Futile.atlasManager.LoadFont( "munro", "Font/munro", "Font/munro", 0, 0);



        Futile.atlasManager.LoadImage("Font/munrof");
        Futile.atlasManager.LoadFont("munrof", "Font/munrof", "Font/munrof", 0, 0);

        Futile.atlasManager.LoadImage("Font/skullboy");
        Futile.atlasManager.LoadFont("skullboy", "Font/skullboy", "Font/skullboy", 0, 0);

        Futile.atlasManager.LoadImage("Font/skullboy2");
        Futile.atlasManager.LoadFont("skullboy2", "Font/skullboy2", "Font/skullboy2", 0, 0);
        //change scene to main menu


        if (playedINtro)
        {
            // playedINtro is static, so later loads of this scene skip the intro and open the game
            // page.
            switchToNewScene(new GameManager());
        }
        else
        {
            playedINtro = true;
            switchToNewScene(new IntroLogo());
        }



        //create persistent settings object
        SettingsManager setManager = new SettingsManager();

    }

    public static void switchToNewScene(FContainer page)
    {
        if (currentScene != null)
        {
            // The old page leaves the stage before the reference is replaced, so only one page is
            // on stage at a time.
            removeCurrentPage();
        }

        currentScene = page;

        Futile.stage.AddChild(page);

    }

    public static void removeCurrentPage()
    {
        // currentScene still points at the removed page; switchToNewScene overwrites it straight
        // after.
        Futile.stage.RemoveChild(currentScene);        
    }
}
