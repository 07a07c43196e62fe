// Stand-in of the Unity Ads service (UnityEngine.Advertisements): no ad network, only the members AdManager.cs calls.
// It is initialized and ready, and an ad shown with options ends Finished; only a test's own call may change ready or result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed, Skipped, Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized = true;
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId)
		{
			return ready;
		}

		public static void Show(string placementId, ShowOptions options = null)
		{
			Debug.Log("Advertisement: shows " + placementId);
			if (options != null)
			{
				options.resultCallback(result);
			}
		}
	}
}
