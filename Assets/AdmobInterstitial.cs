/*
 * On Awake, this creates an Android plugin object and asks it to load an interstitial ad. Update
 * then polls every frame and shows the ad once it has loaded.
 */
using System;




using UnityEngine;

[System.Serializable]
public class AdmobInterstitial : MonoBehaviour
{
	[NonSerialized]
	private static AdmobInterstitial s_Controller;
	[NonSerialized]
	private static AndroidJavaObject jo;
	
	[NonSerialized]
	public static string InterUnit_Id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	
	public bool bol_ = true;

	public void Awake()
	{
		s_Controller = this;
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
		jo.Call("playintads", InterUnit_Id);
	}

	public void Update()
	{
		// The plugin is queried before bol_ is checked, so the call runs every frame even after
		// the ad is shown. Clearing bol_ stops a second display unless something sets it back to
		// true.
		if (jo.Call<bool>("isInterstitialLoaded") && bol_)
		{
			bol_ = false;
			jo.Call("displayInterstitial");
		}
	}
}
