// Stand-in for the StartApp and Chartboost ad SDKs, not the SDKs: no ad is shown, each prints what it would show.
using System;
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType
		{
			AUTOMATIC
		}

		public enum BannerPosition
		{
			BOTTOM
		}

		public static void addBanner (BannerType type, BannerPosition position)
		{
			Console.WriteLine ("ad: StartApp banner, " + type + ", " + position);
		}
	}
}

public class AdChartboost : MonoBehaviour
{
	public void ShowBanner ()
	{
		Console.WriteLine ("ad: Chartboost banner shown");
	}

	public void removeBanner ()
	{
		Console.WriteLine ("ad: Chartboost banner removed");
	}

	public void Play ()
	{
		Console.WriteLine ("ad: Chartboost interstitial");
	}
}
