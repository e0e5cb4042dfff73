// Stand-in for the ads side of com.pribenex.findingwind.AdMobActivity: prints the calls.
using UnityEngine;

namespace com.pribenex.findingwind
{
	public class AdMobActivity
	{
		public static void Register()
		{
			Host.RegisterJava("com.pribenex.findingwind.AdMobActivity", new AdMobActivity());
		}

		static void Log(string call)
		{
			Host.Print("[ads] " + call);
		}

		public void CreateAdMobBanner(string unitId) => Log("banner created " + unitId);

		public void CreateAdMobInterstitial(string unitId) => Log("interstitial loaded " + unitId);

		public void BannerVisible(bool visible) => Log(visible ? "banner shown" : "banner hidden");

		public void displayInterstitial() => Log("interstitial shown");

		public void Destroy() => Log("destroyed");
	}
}
