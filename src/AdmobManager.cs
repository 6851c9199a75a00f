/*
 * Keeps one ad manager alive across scene loads and runs banner, interstitial and video ads
 * through it. Awake discards the component of any copy that is not Instance, keeps the one that
 * is, and loads an interstitial at once. The first ShowBannerAd call builds and loads the banner,
 * and later calls only show it again. Each ShowInterstitialAd call replaces the interstitial with
 * a newly loaded one.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdmobManager : SingletonMonoBehaviour<AdmobManager>
{
	const string ADMOB_BANNER_ID = "YOUR_BANNER_UNIT_ID";
	const string ADMOB_INTERSTITIAL_ID = "YOUR_INTERSTITIAL_UNIT_ID";

	BannerView banner_view;
	InterstitialAd interstitial;

	void Awake()
	{
		if (this != AdmobManager.Instance)
		{
			Destroy (this);
			return;
		}

		DontDestroyOnLoad (this.gameObject);

		// 初期化
		InitInterstitialAd ();
	}

	/// <summary>
	/// インタースティシャル広告の読み込み
	/// </summary>
	public void InitInterstitialAd()
	{
		interstitial = new InterstitialAd(ADMOB_INTERSTITIAL_ID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// バナー広告
	/// </summary>
	public void ShowBannerAd()
	{
		// The banner is made and loaded once; later calls show it again.
		if (banner_view == null)
		{
			banner_view = new BannerView(ADMOB_BANNER_ID, AdSize.Banner, AdPosition.Bottom);
			banner_view.LoadAd(new AdRequest.Builder().Build());
		}
		else
		{
			banner_view.Show();
		}
	}

	public void HideBannerAd()
	{
		if (banner_view != null)
		{
			banner_view.Hide();
		}
	}

	/// <summary>
	/// インタースティシャル広告
	/// </summary>
	public void ShowInterstitialAd()
	{
		// With no loaded ad nothing is shown, but a new ad is still requested below.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}

		// 次の広告を読み込む
		InitInterstitialAd();
	}

	/// <summary>
	/// 動画広告
	/// </summary>
	public void ShowMovieAd()
	{
		Advertisement.Show();
	}
}
