/*
 * Drives the leaderboard through host commands and the game's own components. One test runs a
 * LeaderboardServer on a free loopback port and plays seven fresh starts against it, each with its
 * own prefs file and so its own player. Every other test calls Start with no server, which points
 * the game at a free port with nothing listening. The last two tests call the rank-message and
 * rank-arrow code directly.
 */
using UnityEngine.UI;
using Xunit;
using static Harness;

/// <summary>The leaderboard, with the stand-in server on a free loopback port.</summary>
public class LeaderboardTests
{
	/// <summary>
	/// Sets the score before the crash, so the run's final score starts from the given value;
	/// answers the score Crash reads back.
	/// </summary>
	static int RunScoring(int score)
	{
		Play();
		ScoreVelrinorManager.instance.score = score;
		return Crash();
	}

	[Fact]
	public void PlayersAreRankedInEachOthersLeaderboard()
	{
		int port = FreePort();
		var server = new LeaderboardServer(port);
		server.Start();
		try
		{
			string url = "http://127.0.0.1:" + port + "/leaderboard";
			// Alice's prefs file is kept so that Start(alice, url) later reopens the same saved
			// player.
			string alice = Start(server: url);
			string best = RunScoring(40).ToString();
			Assert.Equal("You are in bottom 50% of the players.", Text("RankMessage"));
			Run("click MainMenu", "wait 1", "click Leaderboard", "click EditName", "type Name Alice", "type Email alice@example.com", "click Save", "click Cancel");
			// Five more players, each on a new prefs file, score 30 down to 10, and a last one
			// scores 2. That gives 7 players, with Alice at 40 first and the last player seventh.
			foreach (int score in new[] { 30, 25, 20, 15, 10 })
			{
				Start(server: url);
				RunScoring(score);
			}

			Start(server: url);
			string last = RunScoring(2).ToString();
			Run("click MainMenu", "wait 1", "click Leaderboard", "wait 0.5");
			Assert.Equal("7/7", Text("Rank"));
			Assert.Equal(new[] { "1", "Alice", best }, new[] { Text("Rank1"), Text("Name1"), Text("Score1") });
			// The fifth row of the first page shows the viewing player's own place, labelled "Me"
			// instead of a name.
			Assert.Equal(new[] { "7/7", "Me" }, new[] { Text("Rank5"), Text("Name5") });
			Run("click Down");
			// After Down the page starts at rank 5, so rank 7, the viewing player, is the third
			// row.
			Assert.Equal(new[] { "5", "7", "Me", last }, new[] { Text("Rank1"), Text("Rank3"), Text("Name3"), Text("Score3") });
			Run("click Up");
			Assert.Equal(new[] { "1", "Alice" }, new[] { Text("Rank1"), Text("Name1") });

			Start(alice, url);
			AtMenu();
			Run("click Leaderboard", "wait 0.5");
			Assert.Equal("1/7", Text("Rank"));
			Assert.Equal(new[] { "Me", best }, new[] { Text("Name1"), Text("Score1") });
			// Board switches to another board, where Alice is the only entry, at 1/1 with score 0.
			Run("click Board", "wait 0.5");
			Assert.Equal("1/1", Text("Rank"));
			Assert.Equal("0", Text("Score1"));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void WithoutTheServerTheGameRunsOnAndTheLeaderboardStaysEmpty()
	{
		// With nothing listening, the run must still reach GameOver, leave the rank message and
		// rows empty, and print no exception on Down or Board.
		Start();
		RunScoring(3);
		Assert.True(Shown("GameOver"));
		Assert.Equal(string.Empty, Text("RankMessage"));
		Run("click MainMenu", "wait 1", "click Leaderboard");
		Assert.True(Shown("Leaderboard"));
		Assert.Equal(string.Empty, Text("Name1"));
		Assert.DoesNotContain("Exception", Run("click Down", "click Board"));
	}

	[Fact]
	public void TheDailyRankGivesThePercentileMessage()
	{
		Start();
		AtMenu();
		Text label = ScreenHandler.instance.userMessageLabel;
		// Each rank is "place/total": 30/1000 is 3% and gives top 5%, 100 gives top 10%, 150 gives
		// top 20%, 500 gives top 50% and 501 gives bottom 50%. An empty rank clears the message.
		string[] ranks = { "30/1000", "100/1000", "150/1000", "500/1000", "501/1000", string.Empty };
		string[] messages = { "You are in top 5% of the players.", "You are in top 10% of the players.", "You are in top 20% of the players.", "You are in top 50% of the players.", "You are in bottom 50% of the players.", string.Empty };
		for (int i = 0; i < ranks.Length; i++)
		{
			VelrinorBoard.instance.dailyRank = ranks[i];
			GameoverScreen.updatePercentage(label);
			Assert.Equal(messages[i], label.text);
		}
	}

	[Fact]
	public void RankChangeArrowsShowTheMovement()
	{
		Start();
		AtMenu();
		LBEntryStub entry = ScreenHandler.instance.leaderboardScreen.globalEntries[0];
		// A positive change shows the up arrow with the count, a negative one shows the down arrow
		// with its absolute value (-2 shows "2"), and zero shows neither. ResetUpdateRanks clears
		// the state between calls.
		entry.UpdateRanks(3);
		Assert.True(entry.upArrowRank.transform.parent.gameObject.activeSelf);
		Assert.Equal("3", entry.upArrowRank.text);
		Assert.False(entry.downArrowRank.transform.parent.gameObject.activeSelf);
		entry.ResetUpdateRanks();
		entry.UpdateRanks(-2);
		Assert.False(entry.upArrowRank.transform.parent.gameObject.activeSelf);
		Assert.Equal("2", entry.downArrowRank.text);
		entry.ResetUpdateRanks();
		entry.UpdateRanks(0);
		Assert.False(entry.upArrowRank.transform.parent.gameObject.activeSelf || entry.downArrowRank.transform.parent.gameObject.activeSelf);
	}
}
