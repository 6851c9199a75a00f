/*
 * Keeps one ad controller alive across scenes and drives its ad spots through
 * IMobileSdkAdsUnityPlugin. On Awake the surviving instance registers and starts the inline,
 * interstitial and wall spots, and the Show and Hide methods then display them by spot id. The
 * inline icon ad is created once, and its returned handle is reused to toggle visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ImobileManager : SingletonMonoBehaviour<ImobileManager>
{
	const string IMOBILE_BANNER_PID = "YOUR_PUBLISHER_ID";
	const string IMOBILE_BANNER_MID = "YOUR_BANNER_MEDIA_ID";
	const string IMOBILE_BANNER_SID = "YOUR_BANNER_SPOT_ID";	

	const string IMOBILE_ICON_PID = "YOUR_PUBLISHER_ID";
	const string IMOBILE_ICON_MID = "YOUR_MEDIA_ID";
	const string IMOBILE_ICON_SID = "YOUR_ICON_SPOT_ID";

	const string IMOBILE_WALL_PID = "YOUR_PUBLISHER_ID";
	const string IMOBILE_WALL_MID = "YOUR_MEDIA_ID";
	const string IMOBILE_WALL_SID = "YOUR_WALL_SPOT_ID";

	const string IMOBILE_INTERSTITIAL_PID = "YOUR_PUBLISHER_ID";
	const string IMOBILE_INTERSTITIAL_MID = "YOUR_MEDIA_ID";
	const string IMOBILE_INTERSTITIAL_SID = "YOUR_INTERSTITIAL_SPOT_ID";

	/// <summary>
	/// Handle returned by the first inline show. A value of 0, the field default, means no icon ad
	/// has been created yet.
	/// </summary>
	int imobile_id;

	void Awake()
	{
		// A duplicate, such as one from reloading a scene that holds this component, removes only
		// this component and not its GameObject, so the spots are not registered twice.
		if (this != ImobileManager.Instance)
		{
			Destroy (this);
			return;
		}

		DontDestroyOnLoad (this.gameObject);

		Debug.Log ("imobile_start");

		// 初期化
		InitBannerAd ();
		InitInterstitialAd ();
		InitWallAd ();
	}

	/// <summary>
	/// Inits the banner ad.
	/// バナー広告の初期化
	/// </summary>
	public void InitBannerAd()
	{
		// Uses the ICON constants, which match the spot id that ShowBannerAd later shows as an
		// Icon ad.
		IMobileSdkAdsUnityPlugin.registerInline(
			IMOBILE_ICON_PID,
			IMOBILE_ICON_MID,
			IMOBILE_ICON_SID);

		// SDK起動（※この呼び出しは一度でOK）
		IMobileSdkAdsUnityPlugin.start(IMOBILE_ICON_SID);
	}

	/// <summary>
	/// Inits the interstitial ad.
	/// インタースティシャル広告の初期化
	/// </summary>
	public void InitInterstitialAd()
	{
		IMobileSdkAdsUnityPlugin.registerFullScreen(
			IMOBILE_INTERSTITIAL_PID,
			IMOBILE_INTERSTITIAL_MID,
			IMOBILE_INTERSTITIAL_SID);

		// SDK起動（※この呼び出しは一度でOK）
		IMobileSdkAdsUnityPlugin.start(IMOBILE_INTERSTITIAL_SID);
	}

	/// <summary>
	/// Inits the wall ad.
	/// ウォール広告の初期化
	/// </summary>
	public void InitWallAd()
	{
		IMobileSdkAdsUnityPlugin.registerFullScreen(
			IMOBILE_WALL_PID,
			IMOBILE_WALL_MID,
			IMOBILE_WALL_SID);

		// SDK起動（※この呼び出しは一度でOK）
		IMobileSdkAdsUnityPlugin.start(IMOBILE_WALL_SID);
	}

	/// <summary>
	/// バナー広告
	/// </summary>
	public void ShowBannerAd()
	{
		// The first call builds a bottom-centred row of 4 icons and stores its handle, and later
		// calls only make it visible again. If show returns 0, the next call creates the ad again.
		if(imobile_id == 0)
		{
			IMobileIconParams obj = new IMobileIconParams();
			obj.iconNumber = 4;
			imobile_id = IMobileSdkAdsUnityPlugin.show(
				IMOBILE_ICON_SID,
				IMobileSdkAdsUnityPlugin.AdType.Icon,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
				IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom,
				obj);
		}
		else
		{	
			IMobileSdkAdsUnityPlugin.setVisibility (imobile_id, true);
		}
	}

	public void HideBannerAd()
	{
		// Before any ShowBannerAd call there is no handle, so hiding does nothing.
		if(imobile_id != 0)
		{
			IMobileSdkAdsUnityPlugin.setVisibility (imobile_id, false);
		}
	}

	/// <summary>
	/// インタースティシャル広告
	/// </summary>
	public void ShowInterstitial()
	{
		// ここで広告表示
		IMobileSdkAdsUnityPlugin.show(IMOBILE_INTERSTITIAL_SID);
	}

	/// <summary>
	/// ウォール広告
	/// </summary>
	public void ShowWall()
	{
		// ここで広告表示
		IMobileSdkAdsUnityPlugin.show(IMOBILE_WALL_SID);
	}
}
