/*
 * Checks Game's star totals and achievement flags over a fresh PlayerPrefs file, reading values
 * back through Game's load calls.
 */
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>Game's rules over PlayerPrefs.</summary>
public class GameRulesTests
{
	[Fact]
	public void StarsCountOnlyImprovementsOfAMission()
	{
		Start();
		// Mission (0,1) gets 2, then 3, then 1, and mission (2,13) gets 2; the expected total of 5
		// is the best of the first mission, 3, plus 2, so the later 1 neither lowers the stored 3
		// nor adds to the total.
		Game.SaveStarValue(0, 1, 2);
		Game.SaveStarValue(0, 1, 3);
		Game.SaveStarValue(0, 1, 1);
		Game.SaveStarValue(2, 13, 2);
		Assert.Equal(5, Game.totalStars);
		Assert.Equal(3, Game.LoadStarValue(0, 1));
		Assert.Equal(5, Game.LoadTotalStars());
	}

	[Fact]
	public void AchievementStatusIsReadBackAsCompletedAndClaimed()
	{
		Start();
		ScoresDemo.achievementsCompleted[3] = true;
		// Achievement 5 is only marked claimed, yet it must load as both completed and claimed,
		// while 3 loads as completed only.
		Game.PersitachievementsCompleted(3);
		Game.PersitAchievementsClaimed(5);
		Game.LoadGameSettings();
		Assert.True(ScoresDemo.achievementsCompleted[3]);
		Assert.False(ScoresDemo.achievementsClaimed[3]);
		Assert.True(ScoresDemo.achievementsCompleted[5] && ScoresDemo.achievementsClaimed[5]);
		Assert.False(ScoresDemo.achievementsCompleted[4]);
	}
}
