/*
 * Drives the levelselection scene through whole launches and checks what it prints. The checks
 * cover which level panels and locks are active for the saved Level value, how Left and Right page
 * between the first and last panel, and what clicking an unlocked or a locked level button leads
 * to. Prefs are read back through the prefs command, and objects through their last show line.
 */
using Xunit;
using static Player;

/// <summary>The levelselection scene: panels, locks, paging and starting a level.</summary>
public class LevelSelectionTests
{
	[Fact]
	public void PanelsPageBetweenTheEndsAndLocksFollowProgress()
	{
		// Default prefs hold only Privacy=1, yet the prefs line reads Level=1 and
		// levelConditions=1 once the scene is reached. From Level1, Left stays put and seven
		// Rights reach Level8, where Right is disabled; one more Right does nothing, so Left lands
		// on Level7 and re-enables Right.
		string first = Play("click Play;wait 0.1;prefs;show Level1;show lock1;show lock2;click Left;" + string.Concat(System.Linq.Enumerable.Repeat("click Right;", 7))
			+ "show Right;show Level7;show Level8;click Right;click Left;show Level7;show Right;key Escape");
		Assert.Contains("PlayerPrefs: Level=1, Privacy=1, levelConditions=1", first);
		Assert.StartsWith("Level1: active True", Shown(first, "Level1"));
		Assert.StartsWith("lock1: active False", Shown(first, "lock1"));
		Assert.StartsWith("lock2: active True", Shown(first, "lock2"));
		Assert.Contains("Left is disabled", first);
		Assert.Contains("Right is disabled", first);
		Assert.Contains("Level8: active True", first);
		Assert.Contains("Level7: active False", first);
		Assert.StartsWith("Level7: active True", Shown(first, "Level7"));
		Assert.EndsWith("enabled True", Shown(first, "Right"));
		Assert.EndsWith("Application: scene menu loaded\n", first);

		// With Level=5 saved, the scene opens on Level5's panel with lock5 hidden and lock6 shown,
		// and neither paging button is disabled, since this panel is at neither end.
		string later = Play("load levelselection;show Level5;show lock5;show lock6;show Left;show Right", "Level=5 levelConditions=5");
		Assert.StartsWith("Level5: active True", Shown(later, "Level5"));
		Assert.StartsWith("lock5: active False", Shown(later, "lock5"));
		Assert.StartsWith("lock6: active True", Shown(later, "lock6"));
		Assert.EndsWith("enabled True", Shown(later, "Left"));
		Assert.EndsWith("enabled True", Shown(later, "Right"));
	}

	[Fact]
	public void AnUnlockedLevelLoadsBehindTheInterstitialAndTheBar()
	{
		// Two Rights reach level 3's panel, and Level=3 leaves it unlocked. The click shows the
		// interstitial, writes levelConditions=3 and raises loadingMenu. The third clip value of
		// filling, read after half a second, must lie between 0.3 and 0.8.
		string output = Play("load levelselection;click Right;click Right;click btnLevel3;show loadingMenu;prefs;wait 0.5;show filling;wait 0.5", "Level=3 levelConditions=1");
		Assert.Contains("AdMob: interstitial shown", output);
		Assert.Contains("PlayerPrefs: Level=3, levelConditions=3", output);
		Assert.StartsWith("loadingMenu: active True", Shown(output, "loadingMenu"));
		Assert.InRange(Vector(Shown(output, "filling"), "clip")[2], 0.3f, 0.8f);
		Assert.Contains("Application: scene playscreen loaded", output);
		Assert.Contains("You are playing level No3", output);
	}

	[Fact]
	public void ALockedLevelDoesNotStart()
	{
		// Level=1 keeps level 2 locked, so in two seconds no ad, loading screen or scene load
		// appears and the prefs stay as written.
		string output = Play("load levelselection;click Right;click btnLevel2;show loadingMenu;wait 2;prefs", "Level=1 levelConditions=1");
		Assert.DoesNotContain("AdMob: interstitial shown", output);
		Assert.StartsWith("loadingMenu: active False", Shown(output, "loadingMenu"));
		Assert.DoesNotContain("playscreen", output);
		Assert.Contains("PlayerPrefs: Level=1, levelConditions=1", output);
	}
}
