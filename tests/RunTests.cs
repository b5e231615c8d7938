/*
 * Plays runs from the Gameplay scene's start. Obstacles, coins, shields and dashes are dropped at
 * the player's position through the harness. Time moves by whole frames, and each test checks the
 * player's position, the score, the lanes, the colours and the saved totals. Crossed separates
 * points from crossed lanes from points added by pick-ups.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>The start and a whole run, from the host's Gameplay scene.</summary>
public class RunTests
{
	/// <summary>
	/// Counts lanes whose playerCrossed flag is set; each such lane has added to the score.
	/// </summary>
	static int Crossed()
	{
		return PathsManager.instance.paths.Count(p => p.playerCrossed);
	}

	[Fact]
	public void StartShowsLoadingThenTheMenuWithMoneyAndCoins()
	{
		// The seeded 120 money shows as Money and the 7 stars as Coins. Loading is shown until the
		// 0.5 s wait before the menu.
		string prefs = NewPrefs();
		System.IO.File.WriteAllLines(prefs, new[] { "totalMoney=120", "totalStars=7" });
		Start(prefs);
		Assert.True(Shown("Loading"));
		AtMenu();
		Assert.False(Shown("Loading"));
		Assert.Contains("[MainMenu]\n  Title: AVOID\n  Money: 120\n  Coins: 7", Shows.Replace("\r", ""));
	}

	[Fact]
	public void ARunFromPlayEndsOnTheGameOverScreenWithItsScore()
	{
		Start();
		AtMenu();
		Assert.Contains("[analytics] Mission name=Game_Start", Run("click Play"));
		Assert.True(Shown("HUD"));
		Assert.False(Shown("MainMenu"));
		// After 3 s and a tap the score must be above 0. Until then plays on, for at most 180 s,
		// until GameOver shows.
		Run("wait 3", "tap");
		Assert.True(ScoreVelrinorManager.instance.score > 0);
		string printed = During(() => Until(() => Shown("GameOver")));
		Seconds(0.1f);
		int score = ScoreVelrinorManager.instance.score;
		Assert.Contains("[analytics] MissionOver result=Mission_Failed", printed);
		Assert.Contains("[analytics] Leaderboard-Score score=" + score, printed);
		Assert.Equal(score.ToString(), Text("Score"));
		// The first run is always a new best, so the title reads "High Score" and Best equals the
		// score.
		Assert.Equal("High Score", Text("Title"));
		Assert.Equal(score.ToString(), Text("Best"));
		Assert.False(Shown("HUD"));
		ScoresDemo.singleton.isSignedIn = true;
		// Even when signed in, a score for leaderboard 2 is reported as not sent to Level2.
		Assert.Contains("not reported to Level2", During(() => ScoresDemo.singleton.ReportScoreButton_Clicked(2, score, null)));
	}

	[Fact]
	public void ATapDashesForward()
	{
		Start();
		Play();
		Seconds(1f);
		float before = PlayerMoveX.instance.transform.position.x;
		Seconds(0.5f);
		// The distance walked in 0.5 s sets the baseline. After a tap, in two frames less than 0.5
		// s, the player must cover more than that distance plus 3 units.
		float walked = PlayerMoveX.instance.transform.position.x - before;
		before = PlayerMoveX.instance.transform.position.x;
		Run("tap");
		Seconds(0.5f - 2 * Host.FrameTime);
		Assert.True(PlayerMoveX.instance.transform.position.x - before > walked + 3f);
	}

	[Fact]
	public void EachLaneScoresOnceAndLanesRecycleAheadBehindTheCamera()
	{
		Start();
		Play();
		// A dash with a stop point of 1e6 never ends, so the player passes every lane for 40 s
		// without crashing.
		PlayerMoveX.instance.dashOn = true;
		PlayerMoveX.instance.dashStopCounter = 1e6f;
		Seconds(40f);
		PathsMoveX[] paths = PathsManager.instance.paths;
		// Each lane's index grows by the lane count each time it is recycled; with 10 lanes, an
		// index of 23 counts as 2 recycles. Each recycle adds one point, and each lane crossed now
		// adds one more.
		int recycled = paths.Sum(p => p.index / paths.Length);
		Assert.True(recycled > 0);
		Assert.Equal(recycled + paths.Count(p => p.playerCrossed), ScoreVelrinorManager.instance.score);
		Assert.Equal(ScoreVelrinorManager.instance.score.ToString(), Text("Score"));
		for (int i = 1; i < paths.Length; i++)
			Assert.True(paths[i].transform.position.x > paths[i - 1].transform.position.x);
		// Lanes stay in increasing x, and the first lane stays no more than 15 units behind the
		// camera.
		Assert.True(Camera.main.transform.position.x - paths[0].transform.position.x <= 14f + 1f);
	}

	[Fact]
	public void EveryFifthPointStartsAColourChange()
	{
		Start();
		Play();
		backgroundColorChange colors = backgroundColorChange.instance;
		colors.counterColorChange = 0;
		// Brings the score to 4 modulo 5. The next point makes a multiple of 5, which loads
		// counterColorChange with transtionSteps. Within 2 s the bar colour reaches
		// bgColors[currentColorChange].
		while (ScoreVelrinorManager.instance.score % 5 != 4)
			ScoreVelrinorManager.instance.AddScore();
		Assert.Equal(0, colors.counterColorChange);
		Color before = colors.barMtl.color;
		ScoreVelrinorManager.instance.AddScore();
		Assert.Equal(colors.transtionSteps, colors.counterColorChange);
		Seconds(2f);
		Assert.NotEqual(before, colors.barMtl.color);
		Assert.Equal(colors.bgColors[colors.currentColorChange], colors.barMtl.color);
	}

	[Fact]
	public void BillboardsMarkTheBestScore()
	{
		string prefs = NewPrefs();
		System.IO.File.WriteAllLines(prefs, new[] { "highScore=7" });
		Start(prefs);
		AtMenu();
		// With highScore 7, lane index 6 carries the all-time-best billboard, and it is the only
		// lane with a billboard shown.
		PathsMoveX lane = PathsManager.instance.paths[6];
		Assert.True(lane.billBoard.gameObject.activeSelf);
		Assert.Equal(PathsManager.instance.allTimeBest, lane.billBoard.sprite);
		Assert.Single(PathsManager.instance.paths, p => p.billBoard.gameObject.activeSelf);
	}

	[Fact]
	public void ACoinCountsInTheRun()
	{
		Start();
		Play();
		// The 0.1 s wait lets the player touch the coin placed on it.
		PlaceAtPlayer("StarPrefab");
		Seconds(0.1f);
		Assert.Equal(1, ScoreVelrinorManager.instance.stars);
		Assert.Equal("1", Text("Coins"));
	}

	[Fact]
	public void AShieldTakesOneHitThenIsGone()
	{
		Start();
		Play();
		PlaceAtPlayer("Shield");
		Seconds(0.1f);
		// The shield sets shieldOn and shows its renderer. One lane obstacle takes the shield
		// away, plays the drop sound and leaves the run going with GameStatus 1. The next obstacle
		// ends the run.
		Assert.Equal(1, PlayerMoveX.instance.shieldOn);
		Assert.True(PlayerMoveX.instance.shieldRend.activeSelf);
		PlaceAtPlayer("Obstacle", true);
		Seconds(0.1f);
		Assert.Equal(0, PlayerMoveX.instance.shieldOn);
		Assert.False(PlayerMoveX.instance.destroyShield);
		Assert.False(PlayerMoveX.instance.shieldRend.activeSelf);
		Assert.True(AudioManager.instance.shieldDroppedSound.isPlaying);
		Assert.Equal(1, PlayerMoveX.GameStatus);
		Crash();
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void ADashAddsFiveAndEndsPastTheLaneFiveAhead()
	{
		Start();
		Play();
		// Lane points are subtracted before and after, so only the dash's own 5 points are
		// compared.
		int score = ScoreVelrinorManager.instance.score - Crossed();
		PlaceAtPlayer("Dash");
		Seconds(0.1f);
		Assert.Equal(score + 5, ScoreVelrinorManager.instance.score - Crossed());
		PlayerMoveX player = PlayerMoveX.instance;
		Assert.True(player.dashOn);
		Assert.True(player.dashRend.activeSelf);
		PlaceAtPlayer("Obstacle", true);
		Seconds(0.1f);
		// An obstacle hit during the dash does not end the run. The dash stops once x passes
		// dashStopCounter, and then the next obstacle ends the run.
		Assert.Equal(1, PlayerMoveX.GameStatus);
		Assert.True(Until(() => !player.dashOn, 60f));
		Assert.True(player.transform.position.x > player.dashStopCounter);
		Assert.False(player.dashRend.activeSelf);
		Crash();
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void GameOverSavesTheRunInTotalsAndDayAndSessionStats()
	{
		string prefs = Start();
		Play();
		PlaceAtPlayer("StarPrefab");
		Seconds(0.1f);
		// A coin plus a score set to 12 makes the first run the best. Money becomes 1, and games,
		// day and session counts are all 1.
		ScoreVelrinorManager.instance.score = 12;
		int best = Crash();
		Assert.Equal("High Score", Text("Title"));
		Assert.Equal("1", Text("Money"));
		Assert.Equal(new[] { 1, best, best, 1, best, 1 }, new[] { Game.gamesPlayed, Game.highScore, Game.dayBestScore, Game.dayTotalGamesPlayed, Game.sessionBestScore, Game.sessionTotalGamesPlayed });

		Run("click Restart", "wait 1");
		Assert.True(Shown("HUD"));
		int score = Crash();
		int total = best + score;
		// The second run is below the first, so the title becomes "Your Score" and Best stays the
		// first run. The day, session and all-time totals each equal the sum of both runs.
		Assert.Equal("Your Score", Text("Title"));
		Assert.Equal(score.ToString(), Text("Score"));
		Assert.Equal(best.ToString(), Text("Best"));
		Assert.Equal(new[] { 2, best, total, 2, total, total }, new[] { Game.gamesPlayed, Game.highScore, Game.dayTotalScore, Game.dayTotalGamesPlayed, Game.sessionTotalScore, Game.allTimeTotalScore });
		PlayerPrefs.Save();
		string saved = System.IO.File.ReadAllText(prefs);
		foreach (string pair in new[] { "highScore=" + best, "totalMoney=1", "gamesPlayed=2", "dayTotalScore=" + total, "dayTotalGamesPlayed=2", "allTimeTotalScore=" + total, "lifeTimeCoinsCollected=1", "maxCoinCollectedInGame=1" })
			Assert.Contains(pair, saved);
	}

	[Fact]
	public void PauseAndResumeWithTheCountdown()
	{
		Start();
		Play();
		Run("click Pause");
		Assert.True(Shown("Pause"));
		// Pausing sets timeScale to 0, so a 2 s wait leaves x unchanged.
		Assert.Equal(0f, Time.timeScale);
		float x = PlayerMoveX.instance.transform.position.x;
		Run("wait 2", "click Resume");
		Assert.Equal(x, PlayerMoveX.instance.transform.position.x);
		// Resume starts a countdown at "3" in counterColors[2], still at timeScale 0. It shows "2"
		// after 0.7 s, and by 2.1 s the label is hidden and timeScale is back to 1.
		Assert.Equal("3", Text("ResumeCountdown"));
		Assert.Equal(HudScreen.instance.counterColors[2], HudScreen.instance.resumeTimeLabel.color);
		Run("wait 0.7");
		Assert.Equal("2", Text("ResumeCountdown"));
		Assert.Equal(0f, Time.timeScale);
		Run("wait 1.4");
		Assert.False(HudScreen.instance.resumeTimeLabel.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Seconds(0.5f);
		Assert.True(PlayerMoveX.instance.transform.position.x > x);
		// Pausing again during the countdown must leave the game paused after 2 s.
		Run("click Pause", "click Resume", "wait 0.3", "click Pause", "wait 2");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void BackKeyAndFocusLossPauseTheRun()
	{
		Start();
		Play();
		// Back opens Pause and back again resumes to the HUD. Losing focus mid-run also pauses.
		Run("back");
		Assert.True(Shown("Pause"));
		Run("back");
		Assert.True(Shown("HUD"));
		Assert.False(Shown("Pause"));
		Run("wait 3", "focus off");
		Assert.True(Shown("Pause"));
	}

	[Fact]
	public void MusicToggleInPauseMutesAndIsSaved()
	{
		string prefs = Start();
		Play();
		Run("click Pause", "click Music");
		Assert.Contains("MusicKnob: off", Shows);
		// Music off is stored as -1, both in Game and in the saved prefs.
		Assert.Equal(-1, Game.musicMuted);
		Assert.True(AudioManager.instance.gameplayMusic.mute);
		PlayerPrefs.Save();
		Assert.Contains("musicMuted=-1", System.IO.File.ReadAllText(prefs));
	}

	[Fact]
	public void RestartPlaysAtOnceAndMainMenuReloadsToTheMenu()
	{
		Start();
		Play();
		// Restart from Pause reloads straight into a running game. MainMenu reloads to the menu
		// with gameState Ready. The same two buttons on game over do the same.
		Run("click Pause", "click Restart", "wait 1");
		Assert.True(Shown("HUD"));
		Assert.Equal(1, PlayerMoveX.GameStatus);
		Assert.Equal(1f, Time.timeScale);
		Run("click Pause", "click MainMenu", "wait 1");
		Assert.True(Shown("MainMenu"));
		Assert.Equal(GameState.Ready, Game.gameState);
		Run("click Play");
		Crash();
		Run("click Restart", "wait 1");
		Assert.True(Shown("HUD"));
		Crash();
		Run("click MainMenu", "wait 1");
		Assert.True(Shown("MainMenu"));
		Assert.False(Shown("GameOver"));
	}
}
