// Stand-ins for the ad services: Unity Ads (UnityEngine.Advertisements), Heyzap (HeyzapAds, HZVideoAd) and the AdMob
// Android plug-in com.example.googleplayplugin.playads, the one Java class the game reaches through
// UnityEngine.AndroidJavaObject. No ad network is reached: each writes to the engine log what it would show.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool initialized;

		public static void Initialize(string appId, bool testMode) {
			initialized = true;
		}

		public static bool isReady() {
			return initialized;
		}

		public static bool IsReady() {
			return initialized;
		}

		public static void Show() {
			Engine.Log("ad shown: Unity Ads");
		}
	}
}

namespace UnityEngine {
	public class AndroidJavaObject {
		bool loaded;

		public AndroidJavaObject(string className, params object[] args) { }

		/// <summary>
		/// playintads requests an interstitial for the unit id, which is then loaded; displayInterstitial shows it.
		/// </summary>
		public void Call(string methodName, params object[] args) {
			if (methodName == "playintads") {
				Engine.Log("AdMob interstitial requested: " + args[0]);
				loaded = true;
			} else if (methodName == "displayInterstitial" && loaded) {
				Engine.Log("ad shown: AdMob interstitial");
				loaded = false;
			}
		}

		/// <summary>
		/// isInterstitialLoaded, the one query the game makes.
		/// </summary>
		public T Call<T>(string methodName, params object[] args) {
			return (T)(object)loaded;
		}
	}
}

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int options) { }
}

/// <summary>
/// A fetched video stays available until it is shown.
/// </summary>
public static class HZVideoAd {
	static HashSet<string> fetched = new HashSet<string>();

	public static void fetch(string tag) {
		fetched.Add(tag);
	}

	public static bool isAvailable(string tag) {
		return fetched.Contains(tag);
	}

	public static void show(string tag) {
		if (fetched.Remove(tag)) Engine.Log("ad shown: Heyzap video " + tag);
	}
}
