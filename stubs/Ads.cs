// Stand-ins for the ad SDKs (Chartboost, AdMob, the ad-network loader and feedback mail, LeadBolt),
// which can't be had here: each call prints one line and does nothing else.
using System;

namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class CBExternal {
		public static void showInterstitial (CBLocation location) {
			Console.WriteLine ("ad: CBExternal.showInterstitial(" + location + ")");
		}
	}
}

public static class AdMob {
	public static void Initialize () {
		Console.WriteLine ("ad: AdMob.Initialize()");
	}
	public static void StartAdMob () {
		Console.WriteLine ("ad: AdMob.StartAdMob()");
	}
	public static void showInterstitial () {
		Console.WriteLine ("ad: AdMob.showInterstitial()");
	}
}

public static class AdNetworkID_Android {
	public static void LoadAdNetworks () {
		Console.WriteLine ("ad: AdNetworkID_Android.LoadAdNetworks()");
	}
}

public static class AdNetwork {
	public static void SendFeedbackMail () {
		Console.WriteLine ("ad: AdNetwork.SendFeedbackMail()");
	}
}

public static class LeadBoltWrapper {
	public static void LoadAlert () {
		Console.WriteLine ("ad: LeadBoltWrapper.LoadAlert()");
	}
}
