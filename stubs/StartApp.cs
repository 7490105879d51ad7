// Stand-in for the StartApp ad SDK: no ad network answers here, so it only prints what it is asked.
using System;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { BOTTOM }

		public static void loadAd () { Console.WriteLine ("ad loaded"); }
		public static void addBanner (BannerType type, BannerPosition position) { Console.WriteLine ("banner shown: " + type + " " + position); }
		public static void removeBanner () { Console.WriteLine ("banner removed"); }
		// No ad is shown to take the back press.
		public static bool onBackPressed (string gameObjectName) { return false; }
	}
}
