// Stand-in for the Google Mobile Ads SDK's types that IBannerClient and AdmobManager use: an ad
// service, not rebuilt. It logs what it would show or hide, with its unit id.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView
	{
		readonly string unit_id;
		readonly AdPosition position;

		public BannerView(string unit_id, AdSize size, AdPosition position)
		{
			this.unit_id = unit_id;
			this.position = position;
		}

		// A loaded banner shows at once.
		public void LoadAd(AdRequest request) { Show(); }
		public void Show() { Console.WriteLine("[Ad] AdMob banner show " + unit_id + " " + position); }
		public void Hide() { Console.WriteLine("[Ad] AdMob banner hide " + unit_id); }
	}

	public class InterstitialAd
	{
		readonly string unit_id;
		bool loaded;

		public InterstitialAd(string unit_id) { this.unit_id = unit_id; }

		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show() { Console.WriteLine("[Ad] AdMob interstitial show " + unit_id); }
	}
}
