// Plain stand-ins for the ad SDKs and the store links the game calls. Ad services are not rebuilt:
// each call writes one log line and shows nothing.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public static readonly CBLocation Default = new CBLocation("Default");

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) { Debug.Log("Chartboost.cacheInterstitial " + location); }
		public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost.showInterstitial " + location); }
	}
}

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { Debug.Log("MobileAds.Initialize " + appId); }
	}
}

public static class GoogleMobileAdsDemoScript
{
	public static void RequestBanner() { Debug.Log("GoogleMobileAdsDemoScript.RequestBanner"); }
	public static void RequestInterstitial() { Debug.Log("GoogleMobileAdsDemoScript.RequestInterstitial"); }
	public static void ShowInterstitial() { Debug.Log("GoogleMobileAdsDemoScript.ShowInterstitial"); }
}

public static class AdNetwork
{
	public static void moreAppsLink() { Debug.Log("AdNetwork.moreAppsLink"); }
	public static void SendFeedbackMail() { Debug.Log("AdNetwork.SendFeedbackMail"); }
}

public static class AdNetworkID_Android
{
	/// <summary>No real ad account: a placeholder id.</summary>
	public static string appId = "stand-in-app-id";
}
