using UnityEngine;
using System;
using GoogleMobileAds.Api;


public class TsAdsManager : MonoBehaviour 
{
	#region  // ----- Properties -----
	[HeaderAttribute("Google Ad Id's")]
	public string PSBannerID = string.Empty;
	[SpaceAttribute(8)]
	public string PSInterstitialID = string.Empty;

	[SpaceAttribute(8)]
	public string PSUnityID = string.Empty;

	[SpaceAttribute(20)]
	public string GooglePackage = string.Empty;

	[HeaderAttribute("Apple Ad Id's")]
	[SpaceAttribute(8)]
	public string APBannerID = string.Empty;

	[SpaceAttribute(8)]
	public string APInterstitialID = string.Empty;

	[SpaceAttribute(8)]
	public string APUnityID = string.Empty;

	[SpaceAttribute(8)]
	public string AppleURL = string.Empty;

	[SpaceAttribute(20)]
	public AMPosition BannerPosition;

	[SpaceAttribute(20)]
	public AccountName GameAccount;

	[SpaceAttribute(20)]
	public GameType GameGenre;

	public bool IOSBannerTest;


	private static string AMInterstitialLoc;
	private static string AMBannerLoc = null;

	private static string AndroidUnityIDLoc;
	private static string IOSUnityIDLoc;
	private static string AppleUrlLoc;


	private static string BannerPosLoc;
	private static string GooglePackageLoc;
	private static string AccountNameLoc;
	private static string GameGenreLoc;
	private static bool BannerTestLoc;


	public static bool FirstTimeFlag;
	#endregion
	#region  // ----- Important Start -----


	void Start()
	{

		if(!FirstTimeFlag)
		{
			FirstTimeFlag = true;
			BannerPosLoc = BannerPosition.ToString();
			AccountNameLoc = GameAccount.ToString(); 
			GameGenreLoc = GameGenre.ToString(); 

			AMBannerLoc =  PSBannerID;
			AMInterstitialLoc = PSInterstitialID;
			#if UNITY_IPHONE
			AMBannerLoc =  APBannerID;
			AMInterstitialLoc = APInterstitialID;
			#endif

			AndroidUnityIDLoc = PSUnityID;
			IOSUnityIDLoc = APUnityID;
			AppleUrlLoc = AppleURL;
			BannerTestLoc = IOSBannerTest;
			GooglePackageLoc = GooglePackage ;


		
			InitializeAdmobBanner ();
			InitializeAdmobInterstitial ();
			InitializeUnityAds ();
			InitializeChartboost ();

		
		}
	}






	#endregion
	#region  // ----- Important Ads -----


	public static BannerView banner;
	private static void InitializeAdmobBanner ()
	{
		if(BannerPosLoc.Equals("Top"))
		{
			banner = new BannerView (AMBannerLoc, AdSize.SmartBanner, AdPosition.Top);
		}
		else
		{
			banner = new BannerView (AMBannerLoc, AdSize.SmartBanner, AdPosition.Bottom);
		}
			
		banner.LoadAd (createAdRequest());
		banner.Show ();
	}


	public static InterstitialAd interstitial;

	public static void InitializeAdmobInterstitial ()
	{

		interstitial = new InterstitialAd (AMInterstitialLoc);
		interstitial.LoadAd (createAdRequest ());
	}


	public static void ShowAdmobInterstitial ()
	{
		interstitial.Show ();
	}
	private static AdRequest createAdRequest ()
	{
		if(GameGenreLoc.Equals("Game2D"))
		{
			return new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
        }
		else if(GameGenreLoc.Equals("Game3D"))
		{
				return new AdRequest.Builder().Build();
		}
		else
		{
				return new AdRequest.Builder().Build();
		}
	}

	public static void VisibleAdmob()
	{
		banner.Show ();
	}

	public static void HideAdmob()
	{
		banner.Hide ();
	}




	public void InitializeUnityAds ()
	{
		string  DevID = null;
		
		#if UNITY_ANDROID 
		DevID = AndroidUnityIDLoc;
		#endif 
		

		#if UNITY_IPHONE 
		DevID = IOSUnityIDLoc;	
		#endif

		if(UnityEngine.Advertisements.Advertisement.isSupported)
		{
			UnityEngine.Advertisements.Advertisement.Initialize (DevID);
		}
	}

	public static void ShowUnityAd ()
	{
		if(UnityEngine.Advertisements.Advertisement.IsReady())
		{
			UnityEngine.Advertisements.Advertisement.Show();
		}
		else
		{
			ShowAdmobInterstitial();
		}
	}

	
	private void InitializeChartboost ()
	{
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
	}

	public static void ShowChartboost ()
	{
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
	}

	public static void RateUs ()
	{
		if (!GameManager.Instance.b_ExitDialogEnable) {
			#if UNITY_ANDROID 
			Application.OpenURL ("market://details?id=" + GooglePackageLoc);
			#endif

			#if UNITY_IPHONE 
			if(BannerTestLoc)
				Application.OpenURL ("http://www.google.com");
			else
				Application.OpenURL (AppleUrlLoc); 
			#endif
		}
	}




	public static void LoadMoreFun ()
	{
		if (!GameManager.Instance.b_ExitDialogEnable) {
			if (AccountNameLoc.Equals ("JalvaNex")) {
				Application.OpenURL ("market://search?q=pub:JalvaNex");
			} else if (AccountNameLoc.Equals ("DorralorStudio")) {
				Application.OpenURL ("market://search?q=pub:Dorralor Studio");
			} else if (AccountNameLoc.Equals ("BrameFen")) {
				Application.OpenURL ("market://search?q=pub:BrameFen");
			} else if (AccountNameLoc.Equals ("TalriZa")) {
				Application.OpenURL ("market://search?q=pub:TalriZa");
			} else if (AccountNameLoc.Equals ("BrataLio")) {
				Application.OpenURL ("market://search?q=pub:Top 3D Gamers");
			} else if (AccountNameLoc.Equals ("SelvaLin")) {
				Application.OpenURL ("market://search?q=pub:SelvaLin");
			} else if (AccountNameLoc.Equals ("RenbeBex")) {
				Application.OpenURL ("market://search?q=pub:RenbeBex");   
			}
		}
	}

	#endregion
}
