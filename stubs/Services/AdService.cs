// Stand-in for the ad SDK: shows nothing, prints what it was asked, always has a video ready
// and completes it at once.
using System;
using UnityEngine;

namespace Services
{
	public static class AdService
	{
		/// <summary>
		/// A test may set it to false; it is true again after the host's reset.
		/// </summary>
		public static bool videoReady = true;

		static AdService()
		{
			Engine.OnReset += delegate() { videoReady = true; };
		}

		public static void Start(string mPublisherId)
		{
			Engine.Print("[ad] start " + mPublisherId);
		}

		public static void ShowBanner()
		{
			Engine.Print("[ad] show banner");
		}

		public static void HideBanner()
		{
			Engine.Print("[ad] hide banner");
		}

		public static void ShowInterstitial()
		{
			Engine.Print("[ad] show interstitial");
		}

		public static void ShowVideo(Action mOnComplete)
		{
			Engine.Print("[ad] show video, completed");
			mOnComplete();
		}
	}
}
