// Stand-in for the Chartboost plug-in (ChartboostSDK): no ad service is reached; each call is printed.
using System;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public static readonly CBLocation Default = new CBLocation("Default");
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial cached at " + location);
		public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial shown at " + location);
	}
}
