using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Ad scene: shows one full-screen ad once ready, then returns to the game scene when it closes or
/// errors, or when no ad is ready within five seconds.
/// </summary>
public class AdManager : MonoBehaviour, IUnityAdsListener
{
        public static string gameId = "1234567";
        public static string googleID = "YOUR_ANDROID_GAME_ID";
        public static string appleID = "YOUR_IOS_GAME_ID";

        public static bool testMode = true;

        bool showing;

         void Start()
        {

        Advertisement.AddListener(this);
        if (!Advertisement.isInitialized)
        {
            InitializeAdsScript();
        }

        ShowAd();

    }

        /// <summary>
        /// Polls every frame until an ad is ready, then waits for it to finish before leaving the
        /// scene. With no ad ready after five seconds (offline, or a wrong game id) it leaves at once.
        /// </summary>
        void Update()
        {

        if (!showing)
        {


            ShowAd();
            if (!showing && Time.timeSinceLevelLoad > 5f)
            {
                OnUnityAdsDidError("no ad ready");
            }
        }
        else
        {
            if (!Advertisement.isShowing)
            {
                SceneManager.LoadScene("futile");
                SceneManager.UnloadScene(1);
            }
        }
    }

        public void ShowAd()
        {

          if (Advertisement.IsReady())
            {
                showing = true;

                Advertisement.Show();
            }
        }

    void OnDestroy()
    {
        Advertisement.RemoveListener(this);
    }

    public void OnUnityAdsReady(string placementId)
    {
    }

    public void OnUnityAdsDidError(string message)
    {
        // Log the error.
        Debug.Log(message);
        SceneManager.LoadScene("futile");
        SceneManager.UnloadScene(1);
    }

    public void OnUnityAdsDidStart(string placementId)
    {
        // Optional actions to take when the end-users triggers an ad.
    }



    public bool AdvertisementShowing()
    {
        return Advertisement.isShowing;
    }



    /// <summary>
    /// Platform-specific id on Android and iOS; every other platform keeps the current gameId.
    /// </summary>
    public static string GetProperGameId()
    {
        string myId = gameId;
        if (Application.platform == RuntimePlatform.Android)
        {
            myId = googleID;

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            myId = appleID;
        }

        return myId;
    }

    public void InitializeAdsScript()
        {
        // Overwrites the shared static gameId, so later calls return the platform id.
        gameId = GetProperGameId();

            Advertisement.Initialize(gameId, testMode);
        }

    //new with latest api update
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
        {
        if (showResult == ShowResult.Finished)
        {
            Debug.Log("Just done!" + Time.timeSinceLevelLoad);
        }
         else if (showResult == ShowResult.Skipped)
             {
            // Do not reward the user for skipping the ad.
            Debug.Log("skip!" + Time.timeSinceLevelLoad);
         }
         else if (showResult == ShowResult.Failed)
             {
            Debug.Log("error!" + Time.timeSinceLevelLoad);
             }

        }
}
