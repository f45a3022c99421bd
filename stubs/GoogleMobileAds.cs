// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad service is reached; each
// call is recorded and printed. An interstitial can be shown once for each load.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public sealed class AdSize
	{
		readonly string name;
		AdSize(string name) { this.name = name; }
		public static readonly AdSize SmartBanner = new AdSize("smart banner");
		public override string ToString() => name;
	}

	public sealed class AdRequest
	{
		bool childDirected;
		public override string ToString() => childDirected ? "child-directed request" : "request";

		public sealed class Builder
		{
			bool childDirected;

			public Builder TagForChildDirectedTreatment(bool tag)
			{
				childDirected = tag;
				return this;
			}

			public AdRequest Build() => new AdRequest { childDirected = childDirected };
		}
	}

	public sealed class BannerView
	{
		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd(AdRequest request) => Console.WriteLine("AdMob: " + size + " " + adUnitId + " loaded at " + position + " with a " + request);
		public void Show() => Console.WriteLine("AdMob: banner shown");
		public void Hide() => Console.WriteLine("AdMob: banner hidden");
	}

	public sealed class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		/// <summary>
		/// Marks the ad loaded at once; the plug-in instead sends the request over the network and
		/// reports success or failure later through events.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("AdMob: interstitial " + adUnitId + " loaded with a " + request);
		}

		public void Show()
		{
			Console.WriteLine(loaded ? "AdMob: interstitial shown" : "AdMob: interstitial not loaded, nothing shown");
			loaded = false;
		}
	}
}
