/*
 * Exercises the menu screens, ads, prompts, store hand-offs and saved progress by clicking buttons
 * by name and reading texts and screen markers back. Most tests begin from a fresh start. Some
 * seed progress through a prefs file written as key=value lines. Others set Game's static counters
 * and then call GameManager.showads directly, so each rule can be hit without playing many runs.
 * Checks on disk call PlayerPrefs.Save first, because the file holds values only after saving.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Harness;
using Object = UnityEngine.Object;

/// <summary>The menu screens and the game's other jobs, through the scene's buttons.</summary>
public class MenuTests
{
	/// <summary>
	/// Writes one key=value per line into a new prefs file, so Start opens with that progress
	/// already saved.
	/// </summary>
	static string Prefs(params string[] lines)
	{
		string prefs = NewPrefs();
		File.WriteAllLines(prefs, lines);
		return prefs;
	}

	[Fact]
	public void AchievementsWonInARunAreListedAndPayOnce()
	{
		// A run left at score 25 earns achievement 0, "Well Played". Claiming it pays 50 once and
		// stores 2 under achievementsCompleted0. Invoking the claim button a second time must pay
		// nothing.
		Start();
		Play();
		ScoreVelrinorManager.instance.score = 25;
		Crash();
		Assert.True(Shown("RunAchievements"));
		AchievementStub row = Object.FindObjectsOfType<AchievementStub>().Single();
		Assert.Equal("0", row.name);
		Assert.Equal("Well Played", row.headerText.text);
		int money = Money;
		Run("click Claim");
		Assert.Equal(money + 50, Money);
		Assert.Equal("Next", Text("SkipLabel"));
		Assert.True(row.tickGO.activeSelf);
		row.claimGO.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(money + 50, Money);
		Assert.Equal(2, PlayerPrefs.GetInt("achievementsCompleted0"));
		Run("click Skip");
		Assert.False(Shown("RunAchievements"));
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void MenuAchievementsShowLockedClaimableAndClaimedRows()
	{
		// Seeds achievement 0 as 1 (claimable), achievement 1 as 2 (claimed), and nothing for
		// achievement 2 (locked). Claiming achievement 0 turns money 10 into 60.
		Start(Prefs("achievementsCompleted0=1", "achievementsCompleted1=2", "totalMoney=10"));
		AtMenu();
		Run("click Achievements");
		Assert.True(Shown("MenuAchievements"));
		Assert.False(Shown("MainMenu"));
		// Rows are named by achievement index, so sorting on the parsed name lines them up with
		// GameVariables.achievements.
		AchievementStub[] rows = Object.FindObjectsOfType<AchievementStub>().OrderBy(r => int.Parse(r.name)).ToArray();
		Assert.Equal(GameVariables.achievements.Length, rows.Length);
		Assert.True(rows[0].claimGO.activeSelf);
		Assert.True(rows[1].tickGO.activeSelf);
		Assert.True(rows[2].lockGO.activeSelf);
		// "0/Claim" addresses the Claim button under row 0, since every row has one.
		Run("click 0/Claim");
		Assert.Equal(60, Money);
		Assert.Equal("60", Text("Money"));
		Assert.True(rows[0].tickGO.activeSelf);
		rows[1].claimGO.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(60, Money);
		Run("click Back");
		Assert.True(Shown("MainMenu"));
	}

	[Fact]
	public void GameOverVideoAddsTwentyByChartboostThenUnityAdsElseShowsNoVideo()
	{
		// There are three fresh starts. With default fill, Chartboost pays 20. With Chartboost
		// unfilled, Unity Ads pays 20 from the fresh zero. With no ad fill, nothing is paid and
		// the NoVideoMessage popup appears and then closes.
		Start();
		Play();
		Crash();
		int money = Money;
		Assert.Contains("Chartboost rewarded video shown", Run("click WatchVideo"));
		Assert.Equal(money + 20, Money);
		Assert.Equal("$20", Text("VideoCash"));
		Assert.Equal((money + 20).ToString(), Text("Money"));

		Start();
		ChartboostSDK.Chartboost.HasFill = false;
		Play();
		Crash();
		Assert.Contains("Unity Ads video shown", Run("click WatchVideo"));
		Assert.Equal(20, Money);

		Start(adFill: false);
		Play();
		Crash();
		Run("click WatchVideo");
		Assert.Equal(0, Money);
		Assert.Contains("NoVideoMessage", Shows);
		Run("click NoVideoOk", "wait 0.5");
		Assert.DoesNotContain("NoVideoMessage", Shows);
	}

	/// <summary>
	/// Sets the games count and score, then calls showads directly; answers whether any provider
	/// printed "interstitial shown".
	/// </summary>
	static bool InterstitialAfter(int games, int score)
	{
		Game.gamesPlayed = games;
		ScoreVelrinorManager.instance.score = score;
		return During(() => GameManager.instance.showads()).Contains("interstitial shown");
	}

	[Fact]
	public void AfterGameInterstitialsFollowTheGamesAndScoreRules()
	{
		Start();
		Play();
		Crash();
		// 10 games shows nothing, 12 games shows one even at score 0, and 13 games shows one at
		// score 30 but not at 9.
		Assert.False(InterstitialAfter(10, 50));
		Assert.True(InterstitialAfter(12, 0));
		Assert.True(InterstitialAfter(13, 30));
		Assert.False(InterstitialAfter(13, 9));
		// At 13 games and score 10, the 300 tries with seed 1 must show between 70 and 130, about
		// one in three.
		int shown = Enumerable.Range(0, 300).Count(i => InterstitialAfter(13, 10));
		Assert.InRange(shown, 70, 130);
		// Audience Network serves first. Once its instance is destroyed, AdMob serves, the next
		// call shows nothing, and the call after that is AdMob again, while Chartboost still
		// reports a HomeScreen interstitial. adsRemoved = 1 stops all of them.
		Assert.Contains("Audience Network interstitial shown", During(() => InterstitialAfter(12, 0)));
		Object.DestroyImmediate(facebookIntertesads.instance.gameObject);
		Assert.Contains("AdMob interstitial shown", During(() => InterstitialAfter(12, 0)));
		Assert.False(InterstitialAfter(12, 0));
		Assert.True(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen));
		Assert.Contains("AdMob interstitial shown", During(() => InterstitialAfter(12, 0)));
		Game.adsRemoved = 1;
		Assert.False(InterstitialAfter(12, 0));
	}

	[Fact]
	public void RatePromptEveryFifthGameAndShareEveryTenth()
	{
		// At 15 games the rate prompt appears, and at 20 the share prompt appears instead. After
		// SaveRatedGame(1), 15 games gives no rate prompt. adsRemoved = 1 suppresses the share
		// prompt at 20, and setting it back to 0 lets the prompt show again.
		Start();
		Play();
		Crash();
		Game.gamesPlayed = 15;
		GameManager.instance.showads();
		Assert.True(Shown("RatePrompt"));
		Run("click Later");
		Game.gamesPlayed = 20;
		GameManager.instance.showads();
		Assert.True(Shown("SharePrompt"));
		Assert.False(Shown("RatePrompt"));
		Run("click Close");
		Run("click GameOver/Share");
		Game.SaveRatedGame(1);
		Game.gamesPlayed = 15;
		GameManager.instance.showads();
		Assert.False(Shown("RatePrompt"));
		Game.gamesPlayed = 20;
		Game.adsRemoved = 1;
		GameManager.instance.showads();
		Assert.False(Shown("SharePrompt"));
		Game.adsRemoved = 0;
		GameManager.instance.showads();
		Assert.True(Shown("SharePrompt"));
	}

	[Fact]
	public void TheBannerHidesWhileTheHudShowsAndNeverOnceAdsAreRemoved()
	{
		// The banner flag is set at the menu, cleared once the HUD shows and set again at game
		// over. With adsRemoved=1 seeded, no banner is printed and the flag stays clear.
		Start();
		AtMenu();
		Assert.True(facebookBannerads.visibiltyOfAd);
		Run("click Play");
		Assert.False(facebookBannerads.visibiltyOfAd);
		Crash();
		Assert.True(facebookBannerads.visibiltyOfAd);
		Start(Prefs("adsRemoved=1"));
		Play();
		Assert.DoesNotContain("banner shown", During(() => Crash()));
		Assert.False(facebookBannerads.visibiltyOfAd);
	}

	[Fact]
	public void CharactersAreBoughtWithMoneyAndSelected()
	{
		// Starts with 150. Left is hidden on the first character. The second costs 100, so
		// selecting it leaves 50, unlocks 2 characters and selects index 1. The third cannot be
		// afforded, and Yes on that message opens the Store.
		string prefs = Start(Prefs("totalMoney=150"));
		AtMenu();
		Run("click Characters");
		Assert.DoesNotContain("[Left]", Shows);
		Run("click Right");
		Assert.Equal("100", Text("SelectLabel"));
		Run("click Select");
		Assert.Equal(50, Money);
		Assert.Equal("SELECT CHARACTER", Text("SelectLabel"));
		Assert.Equal(2, Game.totalCharactersUnlocked);
		Assert.Equal(1, Game.currentPlayerIndex);
		Run("click Right");
		Run("click Select");
		Assert.Equal(50, Money);
		Assert.Contains("You dont have enough", Text("Message"));
		Run("click Yes");
		Assert.True(Shown("Store"));
		Assert.False(Shown("Characters"));
		// Going back to index 0 and selecting it returns to the main menu and puts that
		// character's texture on the shared material.
		Run("click Back", "click Characters", "click Left", "click Left", "click Select");
		Assert.Equal(0, Game.currentPlayerIndex);
		Assert.True(Shown("MainMenu"));
		Assert.Equal("herotex/character-_1", GameData.instance.ninjaMtl.mainTexture.name);
		PlayerPrefs.Save();
		// The bought second character is saved under the key Char2.
		Assert.Contains("Char2=1", File.ReadAllText(prefs));
	}

	[Fact]
	public void SettingsToggleSaveAndOpenLinks()
	{
		// Every knob is turned off, and Rate, Facebook, Twitter, MoreGames and Share each print
		// what they opened or shared. Rate also sets ratedGame to 1.
		string prefs = Start();
		AtMenu();
		Run("click Settings", "click Music", "click Tilt", "click Invert", "click Quality");
		Assert.Contains("MusicKnob: off\n  TiltKnob: off\n  InvertKnob: off\n  QualityKnob: off", Shows.Replace("\r", ""));
		Assert.True(AudioManager.instance.mainMenuMusic.mute);
		Assert.Contains("[open URL] https://play.google.com/store/apps/details?id=com.velrinor.avoid", Run("click Rate"));
		Assert.Equal(1, Game.ratedGame);
		Assert.Contains("facebook.com", Run("click Facebook"));
		Assert.Contains("twitter.com", Run("click Twitter"));
		Assert.Contains("store/search", Run("click MoreGames"));
		Assert.Contains("[share]", Run("click Share"));
		Run("click Back", "wait 0.5");
		Assert.True(Shown("MainMenu"));
		Run("quit");
		PlayerPrefs.Save();

		// After quitting and starting again on the same file, music is still off but tilt is on
		// again.
		Start(prefs);
		AtMenu();
		Run("click Settings");
		Assert.Contains("MusicKnob: off\n  TiltKnob: on", Shows.Replace("\r", ""));
		Assert.True(AudioManager.instance.buttonClickSound.mute);
	}

	[Fact]
	public void StatsShowTotalsAveragesAndBests()
	{
		// The first run, left at 25, wins one of the 26 achievements. The second run crashes after
		// a restart. Averages use integer division, so runs of 25 and 4 would show 14. Today's and
		// the session's best are the first run.
		Start();
		Play();
		ScoreVelrinorManager.instance.score = 25;
		int first = Crash();
		Run("click Skip", "click Restart", "wait 1");
		int second = Crash();
		Run("click MainMenu", "wait 1", "click Stats");
		string average = ((first + second) / 2).ToString();
		Assert.Equal("2", Text("GamesPlayed"));
		Assert.Equal("1/26", Text("AchievementsDone"));
		Assert.Equal(new[] { average, average, average }, new[] { Text("AllTimeAverage"), Text("TodayAverage"), Text("SessionAverage") });
		Assert.Equal(first.ToString(), Text("TodayBest"));
		Assert.Equal(first.ToString(), Text("SessionBest"));
		// Stats stays shown until the 0.5 s wait has passed, so the Back click alone does not
		// close it.
		Run("click Back");
		Assert.True(Shown("Stats"));
		Run("wait 0.5");
		Assert.False(Shown("Stats"));
		Assert.True(Shown("MainMenu"));
	}

	[Fact]
	public void SharingSendsAScreenshotFromTheMenuAndTextElsewhere()
	{
		Start();
		AtMenu();
		// From the menu the share carries the AvoidSC screenshot with its byte count, and from
		// game over it carries text only.
		Assert.Matches(@"\[share\].*Try it: .* \+ image AvoidSC \(\d+ bytes\)", Run("click Share"));
		Run("click Play");
		Crash();
		string shared = Run("click Share");
		Assert.Contains("[share]", shared);
		Assert.DoesNotContain("image", shared);
	}

	[Fact]
	public void BackKeyClosesTheTopScreenFirst()
	{
		// Back toggles the quit dialog at the menu. With no money, selecting the second character
		// raises the not-enough message, and back closes that message before it closes Characters.
		Start();
		AtMenu();
		Run("back");
		Assert.True(Shown("QuitDialog"));
		Run("back");
		Assert.False(Shown("QuitDialog"));
		Run("click Characters", "click Right", "click Select", "back");
		Assert.True(Shown("Characters"));
		Assert.DoesNotContain("[Yes]", Shows);
		Run("back");
		Assert.True(Shown("MainMenu"));
		foreach (string screen in new[] { "Settings", "Achievements", "Leaderboard" })
		{
			Run("click " + screen, "back", "wait 0.5");
			Assert.True(Shown("MainMenu"), screen);
		}
		// Back closes the name editor but keeps the Leaderboard open.
		Run("click Leaderboard", "click EditName", "back");
		Assert.True(Shown("Leaderboard"));
		Assert.DoesNotContain("[Save]", Shows);
		Run("back", "click Stats", "back", "wait 0.5");
		Assert.True(Shown("MainMenu"));
		Run("click Play");
		Crash();
		// Back on game over, after Skip, starts a new run: the HUD shows and GameStatus is 1.
		Run("click Skip", "back", "wait 1");
		Assert.True(Shown("HUD"));
		Assert.Equal(1, PlayerMoveX.GameStatus);
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Start();
		AtMenu();
		Run("back");
		// Execute answers false once Yes confirms quitting, and the player loop is asked to quit.
		Assert.False(Host.Execute("click Yes"));
		Assert.True(PlayerLoop.QuitRequested);
	}

	[Fact]
	public void ResetSettingsBringsProgressBackToItsStart()
	{
		// Reset reloads the scene, so ScreenHandler is a new instance. Money, high score and games
		// played are back to 0, and the prefs file keeps totalMoney=0 but no Char2 key.
		string prefs = Start(Prefs("totalMoney=500", "highScore=30", "gamesPlayed=7", "Char2=1"));
		AtMenu();
		ScreenHandler before = ScreenHandler.instance;
		Run("click ResetSettings", "wait 1");
		Assert.NotSame(before, ScreenHandler.instance);
		Assert.True(Shown("MainMenu"));
		Assert.Equal("0", Text("Money"));
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Game.totalMoney, Game.highScore, Game.gamesPlayed });
		string saved = File.ReadAllText(prefs);
		Assert.Contains("totalMoney=0", saved);
		Assert.DoesNotContain("Char2", saved);
	}

	[Fact]
	public void LevelSelectMovesBetweenMissionsPlaysAndGoesBack()
	{
		// Left is hidden on mission 0. Two Right clicks reach mission 2 with the board at x =
		// -1700, and mission 2 has no Right button.
		Start();
		AtMenu();
		Run("click StageSelect");
		Assert.True(Shown("LevelSelect"));
		Assert.False(Shown("MainMenu"));
		Assert.DoesNotContain("[Left]", Shows);
		Run("click Right", "click Right");
		Assert.Equal(2, LevelSelectionScript.instance.currentMission);
		Assert.Equal(-1700f, LevelSelectionScript.instance.areaBoardHolder.localPosition.x);
		Assert.DoesNotContain("[Right]", Shows);
		Run("click Left");
		Assert.Contains("[Left] [Right]", Shows);
		Run("click Store");
		Assert.True(Shown("Store"));
		Run("click Back");
		Assert.True(Shown("LevelSelect"));
		LevelSelectionScript before = LevelSelectionScript.instance;
		// PlayMission reloads the scene into LevelSelect, so the instance changes, and Back from
		// there goes to the main menu.
		Run("click PlayMission", "wait 1");
		Assert.NotSame(before, LevelSelectionScript.instance);
		Assert.True(Shown("LevelSelect"));
		Assert.False(Shown("MainMenu"));
		Run("click Back");
		Assert.True(Shown("MainMenu"));
		Assert.False(Shown("LevelSelect"));
	}

	[Fact]
	public void ProgressSurvivesARestartOfTheProgram()
	{
		// Buying the second character leaves 50, and one coin in the run makes 51. Achievement 0
		// is won at 25 but not claimed, so it adds nothing to money.
		string prefs = Start(Prefs("totalMoney=150"));
		AtMenu();
		Run("click Characters", "click Right", "click Select", "click Back", "click Play");
		PlaceAtPlayer("StarPrefab");
		Seconds(0.1f);
		ScoreVelrinorManager.instance.score = 25;
		Crash();
		Run("quit");
		PlayerPrefs.Save();

		Start(prefs);
		AtMenu();
		Assert.Equal("51", Text("Money"));
		Assert.Equal(new[] { 25, 2, 1, 1, 25, 1 }, new[] { Game.highScore, Game.totalCharactersUnlocked, Game.currentPlayerIndex, Game.gamesPlayed, Game.dayBestScore, Game.lifeTimeCoinsCollected });
		Assert.True(Game.CheckCharacterUnlocked(1));
		Assert.True(ScoresDemo.achievementsCompleted[0]);
		// Session counts start again at 0 on a new start, while the saved totals carry over.
		Assert.Equal(0, Game.sessionTotalGamesPlayed);
	}

	[Fact]
	public void DayCountersRestartOnANewDay()
	{
		// Today is the count of whole days since 1970-01-01 local time. Seeding the stored day as
		// yesterday must clear the three day counters and store today, and write dayTotalScore 0
		// while allTimeTotalScore stays 50.
		int today = (int)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local)).TotalDays;
		Start(Prefs("storedCurrentDay=" + (today - 1), "dayTotalGamesPlayed=5", "dayTotalScore=50", "dayBestScore=20", "allTimeTotalScore=50", "gamesPlayed=5"));
		AtMenu();
		Assert.Equal(new[] { 0, 0, 0, today }, new[] { Game.dayTotalGamesPlayed, Game.dayTotalScore, Game.dayBestScore, Game.storedCurrentDay });
		Assert.Equal((0, 50), (PlayerPrefs.GetInt("dayTotalScore"), PlayerPrefs.GetInt("allTimeTotalScore")));
		Run("click Play");
		int score = Crash();
		Assert.Equal(new[] { 1, score, score, 50 + score }, new[] { Game.dayTotalGamesPlayed, Game.dayTotalScore, Game.dayBestScore, Game.allTimeTotalScore });
	}
}
