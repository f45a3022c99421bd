/*
 * Plays the playscreen scene through whole launches and checks its printed state. It covers each
 * level's starting car, parking point, hurdle, limo and timer, the countdown and how pause and
 * completion stop it, and pedal driving. It follows the stops of one- and two-stop levels with
 * their cut scenes, and the level complete, game over, game complete, pause and Rate Us screens
 * with their buttons, ads and prefs. In these checks a screen reads y 10 while hidden and y 0 once
 * it is up, so most assertions compare positions rather than active flags.
 */
using Xunit;
using static Player;

/// <summary>The playscreen scene: set-up, timer, driving, the levels' stops, and the end-of-level screens.</summary>
public class PlayTests
{
	/// <summary>
	/// Level 1 with the privacy notice already accepted; most single-level checks start from these
	/// prefs.
	/// </summary>
	const string Prefs = "Privacy=1 Level=1 levelConditions=1";
	/// <summary>
	/// Reaches both stops of level 8 with the same timing as the two-stop test: 5.5 s of the first
	/// stop's scene before the second trigger, then 2.5 s for the end screen.
	/// </summary>
	const string FinishTwoStops = "wait 0.1;trigger intermediate;wait 5.5;trigger intermediate;wait 2.5;";

	/// <summary>
	/// Level=8 leaves every level open, and levelConditions picks the one played. Each row gives
	/// the car's start, the parking point, the limo shown and the timer's starting seconds.
	/// </summary>
	[Theory]
	[InlineData(1, "(585.82, 0.90, 262.06), rotation (0.00, 90.00, 0.00)", "(528.77, 1.87, 514.00)", "whiteLimo", 70)]
	[InlineData(2, "(528.80, 0.90, 522.67), rotation (0.00, 180.00, 0.00)", "(765.30, 1.87, 449.97)", "decorateLimo", 75)]
	[InlineData(3, "(765.20, 0.90, 466.90), rotation (0.00, 180.00, 0.00)", "(387.52, 1.87, 217.48)", "decorateLimo", 85)]
	[InlineData(4, "(447.00, 0.90, 374.00), rotation (0.00, 270.00, 0.00)", "(387.52, 1.87, 217.48)", "decorateLimo", 95)]
	[InlineData(5, "(760.00, 0.90, 374.00), rotation (0.00, 0.00, 0.00)", "(443.43, 1.87, 570.64)", "decorateLimo", 60)]
	[InlineData(6, "(471.00, 0.90, 218.00), rotation (0.00, 90.00, 0.00)", "(528.77, 1.87, 514.00)", "whiteLimo", 65)]
	[InlineData(7, "(528.80, 0.90, 522.67), rotation (0.00, 180.00, 0.00)", "(765.30, 1.87, 449.97)", "decorateLimo", 110)]
	[InlineData(8, "(447.00, 0.90, 374.00), rotation (0.00, 270.00, 0.00)", "(387.52, 1.87, 217.48)", "decorateLimo", 85)]
	public void EachLevelIsSetUpAsWritten(int level, string car, string parking, string limo, int seconds)
	{
		string output = Play($"load playscreen;show car;show intermediate;show hurdle{level};show {limo};show arrow;show Gas;show timer", $"Level=8 levelConditions={level}");
		Assert.Contains("car: active True, position " + car, output);
		Assert.Contains("intermediate: active True, position " + parking, output);
		Assert.StartsWith($"hurdle{level}: active True", Shown(output, $"hurdle{level}"));
		Assert.StartsWith(limo + ": active True", Shown(output, limo));
		// The arrow is expected to be active only in levels 1 and 6.
		Assert.StartsWith("arrow: active " + (level == 1 || level == 6), Shown(output, "arrow"));
		Assert.EndsWith("colour (1.00, 1.00, 1.00, 1.00)", Shown(output, "Gas"));
		Assert.EndsWith("text " + seconds, Shown(output, "timer"));
		// On each level the scene load must be followed directly by the interstitial request and
		// then the banner being hidden.
		Assert.Contains("Application: scene playscreen loaded\nAdMob: interstitial ca-app-pub-0000000000000000/1000000002 loaded with a child-directed request\nAdMob: banner hidden", output);
	}

	[Fact]
	public void RunningOutOfTimeEndsTheLevel()
	{
		// Level 5 starts at 60 s, so at 30 s the timer reads 30. At 60 s the game over screen is
		// still at y 10, and 1.2 s later it is at y 0, after the Unity video and the IN Stuck
		// line.
		string output = Play("load playscreen;wait 30;show timer;wait 30;show game_over_screen_1;wait 1.2;show game_over_screen_1", "Level=5 levelConditions=5");
		Assert.EndsWith("text 30", Shown(output, "timer"));
		Assert.Contains("game_over_screen_1: active True, position (0.00, 10.00, 0.00)", output);
		Assert.Contains("gameover", output);
		Assert.Contains("Unity Ads: video shown\nIN Stuck", output);
		Assert.StartsWith("game_over_screen_1: active True, position (0.00, 0.00, 0.00)", Shown(output, "game_over_screen_1"));
	}

	[Fact]
	public void TimerStopsWhilePausedAndOnceTheLevelIsComplete()
	{
		// A pause 0.3 s in keeps the timer's two readings, 10 s apart, the same. After resume, the
		// parking trigger stops the level 1 timer, which still reads 70 after another 80 s, with
		// no game over.
		string output = Play("load playscreen;wait 0.3;click pause_button;wait 1;show timer;wait 10;show timer;click resume_game;trigger intermediate;wait 80;show timer", Prefs);
		string[] timer = Shows(output, "timer");
		Assert.Equal(timer[0], timer[1]);
		Assert.DoesNotContain("gameover", output);
		Assert.EndsWith("text 70", Shown(output, "timer"));
	}

	[Fact]
	public void PedalsDriveAndSteerTheCarUnlessItIsKinematic()
	{
		// Holding Gas for 1 s takes the car from x 585.82 past 595, and Brake plus a 1 s wait
		// brings x back below that. Holding Left turns the y rotation from 90 to below 80; the
		// angle then stays put through a wait and a further Gas hold.
		string output = Play("load playscreen;hold Gas 1;show car;hold Brake 1;wait 1;show car;hold Left 1;show car;wait 1;show car;hold Gas 1;show car", Prefs);
		string[] car = Shows(output, "car");
		Assert.True(Vector(car[0], "position")[0] > 595);
		Assert.True(Vector(car[1], "position")[0] < Vector(car[0], "position")[0]);
		Assert.True(Vector(car[2], "rotation")[1] < 80);
		Assert.Equal(Vector(car[3], "rotation")[1], Vector(car[4], "rotation")[1]);

		// A brief Left hold leaves the car at its start, non-kinematic. Once the parking point is
		// triggered the car turns kinematic, and Gas no longer moves or turns it.
		string parked = Play("load playscreen;hold Left 0.0334;show car;trigger intermediate;hold Gas 1;show car", Prefs);
		Assert.Contains("car: active True, position (585.82, 0.90, 262.06), rotation (0.00, 90.00, 0.00), scale (1.00, 1.00, 1.00), kinematic False", parked);
		Assert.EndsWith("position (585.82, 0.90, 262.06), rotation (0.00, 90.00, 0.00), scale (1.00, 1.00, 1.00), kinematic True", Shown(parked, "car"));
	}

	[Fact]
	public void OneStopLevelEndsASecondAfterTheParkingPoint()
	{
		// The trigger makes the car kinematic. The complete screen is still at y 10 after 0.9 s
		// and at y 0 by 1.3 s.
		string output = Play("load playscreen;trigger intermediate;show car;wait 0.9;show level_complete_screen;wait 0.4;show level_complete_screen", Prefs);
		Assert.EndsWith("kinematic True", Shown(output, "car"));
		Assert.StartsWith("level_complete_screen: active True, position (0.00, 10.00, 0.00)", Shows(output, "level_complete_screen")[0]);
		Assert.StartsWith("level_complete_screen: active True, position (0.00, 0.00, 0.00)", Shown(output, "level_complete_screen"));
	}

	[Fact]
	public void CutSceneLevelsFadeAndPlayTheirSceneBeforeTheEnd()
	{
		// Level 2 traced: fadeImg is at half alpha 0.5 s after the trigger, the car is moved to
		// (759, 200, 713.9) by 1.1 s with anim active, and bridal's x falls over the next 2 s.
		// fadeImg is inactive by 3.1 s, and the complete screen is at y 0 by 5.3 s.
		string walk = Play("load playscreen;trigger intermediate;wait 0.5;show fadeImg;wait 0.6;show car;show anim;show bridal;wait 2;show bridal;show fadeImg;wait 2.2;show level_complete_screen", "Level=2 levelConditions=2");
		Assert.Contains("fadeImg: active True, position (0.00, 0.00, 0.00), rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00), colour (1.00, 1.00, 1.00, 0.50)", walk);
		Assert.Contains("car: active True, position (759.00, 200.00, 713.90)", walk);
		Assert.StartsWith("anim: active True", Shown(walk, "anim"));
		Assert.True(Vector(Shows(walk, "bridal")[1], "position")[0] < Vector(Shows(walk, "bridal")[0], "position")[0]);
		Assert.StartsWith("fadeImg: active False", Shown(walk, "fadeImg"));
		Assert.StartsWith("level_complete_screen: active True, position (0.00, 0.00, 0.00)", Shown(walk, "level_complete_screen"));

		// Level 5 plays anim2 rather than anim, and its complete screen is still at y 10 after
		// 11.5 s and at y 0 by 12.2 s.
		string five = Play("load playscreen;trigger intermediate;wait 1.5;show anim2;show anim;wait 10;show level_complete_screen;wait 0.7;show level_complete_screen", "Level=5 levelConditions=5");
		Assert.StartsWith("anim2: active True", Shown(five, "anim2"));
		Assert.StartsWith("anim: active False", Shown(five, "anim"));
		Assert.StartsWith("level_complete_screen: active True, position (0.00, 10.00, 0.00)", Shows(five, "level_complete_screen")[0]);
		Assert.StartsWith("level_complete_screen: active True, position (0.00, 0.00, 0.00)", Shown(five, "level_complete_screen"));
	}

	[Fact]
	public void TwoStopLevelPicksUpThenFinishesTheGameWithoutPassingEight()
	{
		// Level 8 traced: the first trigger moves the car to (759, 200, 713.9) with man and anim
		// active. At 5.5 s the car is back at (377, 0.9, 217), non-kinematic, the parking point
		// has moved to (759.9, 1.87, 395) and Gas is opaque again. The second trigger brings
		// game_complete_screen, Level stays at 8, and game_finished loads menu.
		string output = Play("load playscreen;trigger intermediate;wait 1.5;show car;show man;show anim;wait 4;show car;show intermediate;show Gas;"
			+ "trigger intermediate;wait 1.5;show game_complete_screen;prefs;click game_finished", "Level=8 levelConditions=8");
		Assert.Contains("car: active True, position (759.00, 200.00, 713.90)", output);
		Assert.StartsWith("man: active True", Shown(output, "man"));
		Assert.StartsWith("anim: active True", Shown(output, "anim"));
		Assert.Contains("car: active True, position (377.00, 0.90, 217.00), rotation (0.00, 90.00, 0.00), scale (1.00, 1.00, 1.00), kinematic False", output);
		Assert.Contains("intermediate: active True, position (759.90, 1.87, 395.00)", output);
		Assert.EndsWith("colour (1.00, 1.00, 1.00, 1.00)", Shown(output, "Gas"));
		Assert.StartsWith("game_complete_screen: active True, position (0.00, 0.00, 0.00)", Shown(output, "game_complete_screen"));
		Assert.Contains("PlayerPrefs: Level=8, levelConditions=8", output);
		Assert.EndsWith("Application: scene menu loaded\n", output);
	}

	[Fact]
	public void CompletingTheHighestLevelUnlocksTheNextOnceAndFreezes()
	{
		// Completing level 1 from Level=1 writes Level=2 and logs the update once; Chartboost's
		// interstitial is shown once, followed by IN Stuck.
		string output = Play("load playscreen;trigger intermediate;wait 3;prefs;show level_complete_screen", Prefs);
		Assert.Equal(1, Count(output, "level updated to 2"));
		Assert.Contains("Chartboost: interstitial shown at Default\nIN Stuck", output);
		Assert.Equal(1, Count(output, "Chartboost: interstitial shown"));
		Assert.Contains("PlayerPrefs: Level=2, Privacy=1, levelConditions=1", output);

		// Replaying level 1 with Level=3 saved leaves Level at 3 and logs no update.
		string replayed = Play("load playscreen;trigger intermediate;wait 3;prefs", "Level=3 levelConditions=1");
		Assert.DoesNotContain("level updated", replayed);
		Assert.Contains("PlayerPrefs: Level=3, levelConditions=1", replayed);
	}

	[Fact]
	public void RateUsPromptComesEveryThirdCompletionUntilThePlayerSaysYes()
	{
		// One completion: trigger, a 2 s wait, a look at the prompt, then replay.
		const string complete = "trigger intermediate;wait 2;show RateUsScreen;click replay_game;";
		string output = Play("load playscreen;" + complete + complete + "trigger intermediate;wait 2;show RateUsScreen;click RateUs;show RateUsScreen;prefs;"
			+ "click replay_game;" + complete + complete + complete, Prefs);
		string[] prompt = Shows(output, "RateUsScreen");
		Assert.StartsWith("RateUsScreen: active True, position (0.00, 10.00, 0.00)", prompt[0]);
		Assert.StartsWith("RateUsScreen: active True, position (0.00, 10.00, 0.00)", prompt[1]);
		Assert.StartsWith("RateUsScreen: active True, position (0.00, 0.00, 0.00)", prompt[2]);
		Assert.Contains("Application.OpenURL: market://details?id=com.example.limoparking", output);
		Assert.StartsWith("RateUsScreen: active True, position (0.00, 10.00, 0.00)", prompt[3]);
		Assert.Contains("RateUs=1", output);
		Assert.StartsWith("RateUsScreen: active True, position (0.00, 10.00, 0.00)", prompt[6]);
	}

	[Fact]
	public void CrashBringsTheGameOverScreenAndTheUnityAdOrTheInterstitial()
	{
		// Unity Ads holds one video from Initialize until Show, so the first crash in the launch
		// plays it. After replay, the crash with TrafficCar falls back to the AdMob interstitial,
		// logged after gameover and hiding canvas.
		string output = Play("load playscreen;hit gameover;wait 1.2;show game_over_screen_1;show car;click replay_game;wait 0.1;hit TrafficCar;wait 1.2", Prefs);
		Assert.StartsWith("game_over_screen_1: active True, position (0.00, 0.00, 0.00)", Shown(output, "game_over_screen_1"));
		Assert.EndsWith("kinematic True", Shown(output, "car"));
		Assert.Contains("Unity Ads: video shown\nIN Stuck", output);
		Assert.Contains("gameover\nhiding canvas\nAdMob: interstitial shown\nIN Stuck", output);

		// A crash after the level is complete prints no gameover and leaves the game over screen
		// at y 10.
		string late = Play("load playscreen;trigger intermediate;wait 2;hit gameover;wait 2;show game_over_screen_1", Prefs);
		Assert.DoesNotContain("gameover", late);
		Assert.StartsWith("game_over_screen_1: active True, position (0.00, 10.00, 0.00)", Shown(late, "game_over_screen_1"));
	}

	[Fact]
	public void EndOfLevelButtonsLeaveTheLevel()
	{
		// From the game over screen, goto_menu shows the interstitial, then the banner, then loads
		// menu. After a completion, next_level logs the level played, shows the banner and loads
		// levelselection, and Level and levelConditions become 2.
		string output = Play("load playscreen;trigger intermediate;wait 2;click replay_game;wait 0.1;hit gameover;wait 1.2;click goto_menu;"
			+ "load playscreen;trigger intermediate;wait 2;click next_level;prefs", Prefs);
		// Element 1 is the text between the first and second IN Stuck lines, which must hold
		// replay_game's scene load.
		Assert.Contains("Application: scene playscreen loaded", output.Split("IN Stuck")[1]);
		Assert.Contains("AdMob: interstitial shown\nAdMob: banner shown\nApplication: scene menu loaded", output);
		Assert.Contains("You was playing level1\nAdMob: banner shown\nApplication: scene levelselection loaded", output);
		Assert.Contains("PlayerPrefs: Level=2, Privacy=1, levelConditions=2", output);
	}

	[Fact]
	public void EndOfLevelButtonsWaitForTheRateUsPrompt()
	{
		// Three level 8 completions, of which the third raises the Rate Us prompt. While it is up,
		// next_level, replay_game, goto_menu and game_finished load nothing; NoThanks lowers it,
		// and only the last game_finished adds a menu load.
		string output = Play("load playscreen;" + FinishTwoStops + "click replay_game;" + FinishTwoStops + "click replay_game;" + FinishTwoStops
			+ "click next_level;click replay_game;click goto_menu;click game_finished;show RateUsScreen;click NoThanks;show RateUsScreen;click game_finished", "Level=8 levelConditions=8");
		Assert.Equal(3, Count(output, "Application: scene playscreen loaded"));
		Assert.StartsWith("RateUsScreen: active True, position (0.00, 0.00, 0.00)", Shows(output, "RateUsScreen")[0]);
		Assert.DoesNotContain("levelselection", output);
		Assert.StartsWith("RateUsScreen: active True, position (0.00, 10.00, 0.00)", Shown(output, "RateUsScreen"));
		Assert.Equal(2, Count(output, "Application: scene menu loaded"));
		Assert.EndsWith("Application: scene menu loaded\n", output);
	}

	[Fact]
	public void PauseFreezesTheGameUnderItsScreenAndResumeGivesControlBack()
	{
		// Pausing 0.3 s in puts pause_screen at y 0, makes Gas transparent, hides map, lifts timer
		// to y 4 and moves pause_button to x 6, and Gas held meanwhile leaves the car at its
		// start. Resume lowers the screen, restores Gas, map and timer, and Gas then drives the
		// car past x 595.
		string output = Play("load playscreen;wait 0.3;click pause_button;wait 1;show pause_screen;show Gas;show map;show timer;show pause_button;hold Gas 1;show car;"
			+ "click resume_game;wait 2;show pause_screen;show Gas;show map;show timer;hold Gas 1;show car", Prefs);
		string[] screen = Shows(output, "pause_screen"), car = Shows(output, "car");
		Assert.StartsWith("pause_screen: active True, position (0.00, 0.00, 0.00)", screen[0]);
		Assert.Contains("IN Stuck", output);
		Assert.EndsWith("colour (1.00, 1.00, 1.00, 0.00)", Shows(output, "Gas")[0]);
		Assert.StartsWith("map: active False", Shows(output, "map")[0]);
		Assert.Contains("position (-3.36, 4.00, 1.23)", Shows(output, "timer")[0]);
		Assert.Contains("position (6.00, 4.00, 0.00)", Shown(output, "pause_button"));
		Assert.Contains("position (585.82, 0.90, 262.06)", car[0]);
		Assert.StartsWith("pause_screen: active True, position (0.00, 10.00, 0.00)", screen[1]);
		Assert.EndsWith("colour (1.00, 1.00, 1.00, 1.00)", Shown(output, "Gas"));
		Assert.StartsWith("map: active True", Shown(output, "map"));
		Assert.Contains("position (-3.36, 2.57, 1.23)", Shown(output, "timer"));
		Assert.True(Vector(car[1], "position")[0] > 595);
	}
}
