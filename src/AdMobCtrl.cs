/*
 * Wraps static calls into an Android Java class that creates, shows, hides and destroys a banner
 * ad and an interstitial ad. Two static flags record what has been created. Visible does nothing
 * until CreateAdMob has run, and ShowInterstitial does nothing until CreateAdMobInterstitial has
 * run.
 */
using UnityEngine;

public class AdMobCtrl : MonoBehaviour 
{
	static bool IsInit = false;

	public static void Release()
	{
		AndroidJavaClass androidClass = new AndroidJavaClass ("com.pribenex.findingwind.AdMobActivity");
		androidClass.CallStatic ("Destroy");
		// Only the banner flag is cleared here; the interstitial flag keeps its value.
		IsInit = false;
	}

	public static void CreateAdMob()
	{
		AndroidJavaClass androidClass = new AndroidJavaClass ("com.pribenex.findingwind.AdMobActivity");
		androidClass.CallStatic ("CreateAdMobBanner", "YOUR_ADMOB_BANNER_UNIT_ID");
		IsInit = true;
	}

	public static void CreateAdMobInterstitial()
	{
		AndroidJavaClass androidClass = new AndroidJavaClass ("com.pribenex.findingwind.AdMobActivity");
		androidClass.CallStatic ("CreateAdMobInterstitial", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		IsInitInterstitial = true;
	}

	public static void Visible( bool enable )
	{
		if( IsInit == false )
		{
			return;
		}

		AndroidJavaClass androidClass = new AndroidJavaClass ("com.pribenex.findingwind.AdMobActivity");

		if (enable) 
		{
			androidClass.CallStatic ("BannerVisible", true );
		} 
		else 
		{
			androidClass.CallStatic ("BannerVisible", false );
		}
	}

	static bool IsInitInterstitial;
	public static void ShowInterstitial()
	{
		if( IsInitInterstitial == false )
		{
			return;
		}

		AndroidJavaClass androidClass = new AndroidJavaClass ("com.pribenex.findingwind.AdMobActivity");
		androidClass.CallStatic ("displayInterstitial");
		// Clearing the flag makes each interstitial show once, so CreateAdMobInterstitial must run
		// again before the next ShowInterstitial has any effect.
		IsInitInterstitial = false;
	}
}
