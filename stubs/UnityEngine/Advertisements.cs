// Stand-in for the Unity Ads service: always ready, and every ad shown plays to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady() { return true; }
		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Ad shown: " + placementId);
			if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
