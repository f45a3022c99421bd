/*
 * Checks the menu scene through whole launches: the privacy notice that holds the buttons disabled
 * until accepted, the slide-in buttons and the pages and scenes they open, and the Escape quit
 * dialog. It also covers one-time ad set-up, music carried across scenes, the scrolling background
 * and the small effects on menu, level-selection and play objects. Each test reads the show lines
 * and log lines a launch prints.
 */
using System.IO;
using Xunit;
using static Player;

/// <summary>The menu scene: privacy notice, buttons, quit dialog, ads, music and background.</summary>
public class MenuTests
{
	[Fact]
	public void PrivacyNoticeGatesTheMenuUntilAcceptedAndCanBeReopened()
	{
		// Both launches share this file, so the second one sees the Privacy key that the first one
		// saved.
		string file = Path.GetTempFileName();
		// The prefs file starts with no Privacy key, so at 1.5 s the notice is full size and Play
		// waits disabled at y -6. After Accept, the notice's y scale reaches 0 and Play slides up
		// to y -0.7, enabled.
		string first = Play("wait 1.5;show Privacy;show Play;show RateUs;click Accept;wait 2;show Privacy;show Play;show RateUs;prefs", "", file);
		Assert.Contains("Privacy: active True, position (0.00, 0.00, 0.00), rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00)", first);
		Assert.Contains("Play: active True, position (0.00, -6.00, 0.00), rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00), enabled False", first);
		// Element 1 is the text between the first and second RateUs show lines, so only the first
		// show is checked here.
		Assert.Contains("enabled False", first.Split("RateUs: active")[1]);
		Assert.Contains("scale (1.00, 0.00, 1.00)", Shown(first, "Privacy"));
		Assert.Contains("position (0.00, -0.70, 0.00), rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00), enabled True", Shown(first, "Play"));
		Assert.EndsWith("enabled True", Shown(first, "RateUs"));
		Assert.Contains("PlayerPrefs: Privacy=1", first);

		// With null prefs the file keeps Privacy=1. PrivacyPolicy grows the notice's y scale from
		// 0 back to 1 and disables Play again, and VisitWebsite opens the policy page.
		string later = Play("wait 1.5;show Privacy;click PrivacyPolicy;wait 1.5;show Privacy;show Play;click VisitWebsite", null, file);
		Assert.Contains("Privacy: active True, position (0.00, 0.00, 0.00), rotation (0.00, 0.00, 0.00), scale (1.00, 0.00, 1.00)", later);
		Assert.Contains("scale (1.00, 1.00, 1.00)", Shown(later, "Privacy"));
		Assert.EndsWith("enabled False", Shown(later, "Play"));
		Assert.Contains("Application.OpenURL: http://www.studio-games.example/privacy-policy.html", later);
	}

	[Fact]
	public void MenuButtonsSlideInAndOpenTheirPages()
	{
		// The Privacy=1 default skips the notice, so after 2 s Play and RateUs rest at y -0.7 and
		// -1.6. Fun, RateUs and Play then open the developer page, the store page and
		// levelselection.
		string output = Play("wait 2;show Play;show RateUs;click Fun;click RateUs;click Play");
		Assert.Contains("Play: active True, position (0.00, -0.70, 0.00)", output);
		Assert.Contains("RateUs: active True, position (0.00, -1.60, 0.00)", output);
		Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/developer?id=Top%203D%20Gamers&hl=en", output);
		Assert.Contains("Application.OpenURL: market://details?id=com.example.limoparking", output);
		Assert.Contains("Application: scene levelselection loaded", output);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogThatBlocksTheMenu()
	{
		// With the dialog up at y 0, the clicks on Play and RateUs open nothing. No lowers it to y
		// -6, and a second Escape followed by Yes quits as the last line.
		string output = Play("key Escape;wait 1;show Dialog;click Play;click RateUs;click No;wait 1;show Dialog;key Escape;wait 1;click Yes;show Dialog");
		Assert.Contains("Dialog: active True, position (0.00, 0.00, 0.00)", output);
		Assert.DoesNotContain("levelselection", output);
		Assert.DoesNotContain("market://", output);
		Assert.Contains("Dialog: active True, position (0.00, -6.00, 0.00)", output);
		Assert.EndsWith("Application.Quit: the game quits\n", output);

		// Under the unaccepted notice, Escape leaves the dialog down at y -6.
		string underNotice = Play("key Escape;wait 1;show Dialog", "");
		Assert.Contains("Dialog: active True, position (0.00, -6.00, 0.00)", underNotice);
	}

	[Fact]
	public void AdsAreSetUpOnceALaunchFromTheInspector()
	{
		// Reloading menu must not repeat the banner, interstitial, Unity Ads or Chartboost set-up,
		// so each log line is counted exactly once.
		string output = Play("load menu;click MoreFun");
		Assert.Equal(1, Count(output, "AdMob: smart banner ca-app-pub-0000000000000000/1000000001 loaded at Bottom with a child-directed request\nAdMob: banner shown\n"));
		Assert.Equal(1, Count(output, "AdMob: interstitial ca-app-pub-0000000000000000/1000000002 loaded with a child-directed request"));
		Assert.Equal(1, Count(output, "Unity Ads: initialized with game id 1000003"));
		Assert.Equal(1, Count(output, "Chartboost: interstitial cached at Default"));
		Assert.Contains("Application.OpenURL: market://search?q=pub:RenbeBex", output);
	}

	[Fact]
	public void MusicLastsAcrossScenesAndALaterCopyGoes()
	{
		// One active BgSound line per show, two in all, across levelselection and the reloaded
		// menu.
		string output = Play("load levelselection;show BgSound;load menu;show BgSound");
		Assert.Equal(2, Count(output, "BgSound: active True"));
	}

	[Fact]
	public void BackgroundScrollsAndWrapsOverPlayingParticles()
	{
		// The offset reads 0.30 at 3 s and 0.20 at 12 s, which fits 0.1 per second wrapping past 1
		// (1.2 becomes 0.2), while both particle systems keep playing at order 50.
		string output = Play("wait 3;show background;wait 9;show background;show collision;show partical1");
		Assert.Contains("offset 0.30", output);
		Assert.EndsWith("offset 0.20", Shown(output, "background"));
		Assert.EndsWith("playing True, order 50", Shown(output, "collision"));
		Assert.EndsWith("playing True, order 50", Shown(output, "partical1"));
	}

	[Fact]
	public void EffectsRunOnTheirObjects()
	{
		// Twenty 0.3 s waits give stars 6 s, within which one show line must have alpha 0 and
		// another alpha 1. Dragging Logo to screen point 960, 540 puts it at world (4.44, 2.50).
		string menu = Play("show wheel;show clouds;wait 0.3;show Fun;show RateUs;show wheel;show clouds;drag Logo 960 540;show Logo"
			+ string.Concat(System.Linq.Enumerable.Repeat(";wait 0.3;show stars", 20)));
		// The wheel's z angle, read after 0.3 s, must lie between 350 and 359.9, that is, just
		// under a full turn.
		Assert.InRange(Vector(Shown(menu, "wheel"), "rotation")[2], 350, 359.9f);
		Assert.True(Vector(Shown(menu, "clouds"), "position")[0] < -0.8f);
		Assert.True(Vector(Shown(menu, "Fun"), "scale")[0] > 1.01f);
		Assert.DoesNotContain("rotation (0.00, 0.00, 0.00)", Shown(menu, "RateUs"));
		Assert.Contains("Logo: drag down\nLogo: drag move\nLogo: drag up\nLogo: active True, position (4.44, 2.50, 0.00)", menu);
		Assert.Contains("stars: active True, position (0.00, 4.00, 0.00), rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00), colour (1.00, 1.00, 1.00, 0.00)", menu);
		Assert.Contains("stars: active True, position (0.00, 4.00, 0.00), rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00), colour (1.00, 1.00, 1.00, 1.00)", menu);

		// In levelselection, Left's x must be above -6 and hand's y below 2 after 0.3 s, and after
		// a level click spinner's x rotation is no longer 0.
		string levels = Play("load levelselection;wait 0.3;show Left;show hand;click btnLevel1;wait 0.5;show spinner");
		Assert.True(Vector(Shown(levels, "Left"), "position")[0] > -6);
		Assert.True(Vector(Shown(levels, "hand"), "position")[1] < 2);
		Assert.NotEqual(0, Vector(Shown(levels, "spinner"), "rotation")[0]);

		// At 0.1 s, arrow's x scale must be below 1, and the camera's two show lines must differ
		// after Gas is held for 1 s.
		string play = Play("load playscreen;show camera;wait 0.1;show arrow;hold Gas 1;show camera", "levelConditions=1");
		Assert.True(Vector(Shown(play, "arrow"), "scale")[0] < 1);
		Assert.NotEqual(Shows(play, "camera")[0], Shows(play, "camera")[1]);
	}
}
