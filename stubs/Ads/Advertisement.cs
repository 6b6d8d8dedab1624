// Stand-in for the Unity Ads service (UnityEngine.Advertisements): shows nothing and reports every
// ad as watched to the end, at once. Not Unity Ads.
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
		public static void Show(string placementId, ShowOptions options)
		{
			options.resultCallback(ShowResult.Finished);
		}
	}
}
