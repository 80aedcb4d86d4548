// Stand-in for the Unity Ads service (UnityEngine.Advertisements and UnityEngine.Monetization): no
// network and no real ads. Initialize marks the service initialized, an ad is ready once it is, Show
// puts a placeholder ad on the screen that closes by itself after a few frames, and the banner is a
// placeholder too. ScreenLines tells the screen print what is showing. Only a test sets failure: then
// no ad becomes ready and Initialize reports the error to the listeners, as the service does offline.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public enum BannerPosition { TOP_LEFT, TOP_CENTER, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT, CENTER }

	public interface IUnityAdsListener
	{
		void OnUnityAdsReady(string placementId);
		void OnUnityAdsDidError(string message);
		void OnUnityAdsDidStart(string placementId);
		void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
	}

	public static class Advertisement
	{
		public const int AdFrames = 120;
		private static int showUntilFrame = -1;
		private static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
		public static string failure;
		public static bool isInitialized { get; private set; }
		public static bool isShowing { get { return Host.frameCount < showUntilFrame; } }

		public static void AddListener(IUnityAdsListener l) { listeners.Add(l); }

		public static void RemoveListener(IUnityAdsListener l) { listeners.Remove(l); }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			if (failure != null) foreach (IUnityAdsListener l in listeners.ToArray()) l.OnUnityAdsDidError(failure);
		}

		public static bool IsReady() { return isInitialized && failure == null && !isShowing; }

		public static bool IsReady(string placementId) { return IsReady(); }

		public static void Show() { if (IsReady()) showUntilFrame = Host.frameCount + AdFrames; }

		/// <summary>Forgets everything, as a new run of the program would.</summary>
		public static void Reset()
		{
			isInitialized = false;
			showUntilFrame = -1;
			failure = null;
			listeners.Clear();
			Banner.Hide();
		}

		public static List<string> ScreenLines()
		{
			var lines = new List<string>();
			if (isShowing) lines.Add("[placeholder ad: full screen]");
			if (Banner.showing != null) lines.Add("[placeholder banner: " + Banner.showing + " at " + Banner.position + "]");
			return lines;
		}

		public static class Banner
		{
			internal static BannerPosition position = BannerPosition.BOTTOM_CENTER;
			internal static string showing;

			public static void SetPosition(BannerPosition p) { position = p; }

			public static void Show(string placementId) { showing = placementId; }

			public static void Hide() { showing = null; }
		}
	}
}

namespace UnityEngine.Monetization
{
	public static class Monetization
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
	}
}
