// Stand-in for Unity Ads: whether a rewarded video is loaded. No ad is shown here.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		//ready by default; a typed line or a test clears it
		public static bool videoReady = true;

		public static bool IsReady (string placementId)
		{
			return videoReady;
		}
	}
}
