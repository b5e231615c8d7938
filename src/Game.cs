/*
 * Keeps player progress, counters and the current game state in static fields and mirrors them to
 * PlayerPrefs. LoadGameSettings fills the fields and rebuilds ScoresDemo's achievement arrays from
 * stored keys. SaveGameSettings writes most fields back, and the small Save methods each write a
 * single key. checkAndUnlockAcheivements compares progress counters against fixed thresholds and
 * reports every achievement slot still unmet; adding or saving money triggers it. SetState updates
 * the state here and on GameManager, then raises OnGameStateChanged.
 */
using System;
using UnityEngine;

/*
Handles all the game states
*/

public class Game 
{
	public delegate void ChangeGameState(GameState mGameState);
	
	/// <summary>
	/// Raised by SetState after both state fields hold the new state; handlers receive that state.
	/// </summary>
	public static event ChangeGameState OnGameStateChanged;
	//Static variables are accessible anywere
	public static GameState gameState;
	public static GameState lastState;
	public static GameScreens currentScreen,lastScreen;
	public static int currentPlayerIndex = 0,highScore = 0,maxCoinCollectedInGame = 0,totalCharactersUnlocked = 1,achievementRealNinja=0, achievementBuddha = 0, achievementLightingFastBuddha = 0,
	lifeTimeCoinsCollected = 0,lifeTimeShield = 0, lifeTimeDash = 0, freeCoinsClaimedCounter = 0;
	public static int ratedGame = 0, totalStars = 0, totalMoney = 0, sessionTotalGamesPlayed = 0, sessionTotalScore = 0, dayTotalGamesPlayed = 0, dayTotalScore = 0, storedCurrentDay = 0, allTimeTotalScore = 0,
	sessionBestScore = 0,dayBestScore = 0;
	
	public static int gamesPlayed = 0, achDriftCount = 0, achThree = 0, achFour = 0, achFive = 0;
	public static int achGlobalRankOneAchieved = 0, achDustbinCount = 0, achConehitCount = 0;
	public static int achEndlessPlaysCount = 0,videoAdsCount = 0;
	public static int musicMuted = 1,adsRemoved = 0,tutorialAlertDisplayed = 0;
	public static int checkPointFailCount = 0, maxStarCountInEachLevel = 5000,levelFailedCount = 0;
	public static float timeScaleInGame = 1;
	
	/// <summary>
	/// Deletes every PlayerPrefs key, including star, character and achievement keys that have no
	/// field here. It then zeroes a subset of the fields and writes them back. Fields not zeroed,
	/// such as the lifetime counters and totalCharactersUnlocked, keep their in-memory values, and
	/// SaveGameSettings stores them again into the emptied prefs.
	/// </summary>
	public static void  ResetSettings ()
	{
		PlayerPrefs.DeleteAll();
		highScore = 0;
		totalMoney = 0;
		totalStars = 0;
		gamesPlayed = 0;
		achDriftCount = 0;
		achDustbinCount = 0;
		achThree = 0;
		achFour = 0;
		achFive = 0;
		
		musicMuted = 1;
		adsRemoved = 0;
		currentPlayerIndex = 0;
		tutorialAlertDisplayed = 0;
		
		checkPointFailCount = 0;
		dayTotalGamesPlayed = 0;
        dayTotalScore = 0;
        storedCurrentDay = 0;
        allTimeTotalScore = 0;
		
		SaveGameSettings();
	}
	
	
	/// <summary>
	/// Each key is named after its field. ratedGame, videoAdsCount, achGlobalRankOneAchieved and
	/// per-mission stars are not written here; SaveRatedGame, SaveVideoAdsCount,
	/// SaveGlobalRankOneAchievement and SaveStarValue store them.
	/// </summary>
	public static void SaveGameSettings()
	{
		PlayerPrefs.SetInt("achievementRealNinja",achievementRealNinja);
		PlayerPrefs.SetInt("achievementBuddha",achievementBuddha);
		PlayerPrefs.SetInt("achievementLightingFastBuddha",achievementLightingFastBuddha);
		PlayerPrefs.SetInt("lifeTimeCoinsCollected",lifeTimeCoinsCollected);
		PlayerPrefs.SetInt("lifeTimeDash",lifeTimeDash);
		PlayerPrefs.SetInt("lifeTimeShield",lifeTimeShield);
		PlayerPrefs.SetInt("freeCoinsClaimedCounter",freeCoinsClaimedCounter);
	
		PlayerPrefs.SetInt("totalCharactersUnlocked",totalCharactersUnlocked);
		PlayerPrefs.SetInt("maxCoinCollectedInGame",maxCoinCollectedInGame);
		
		PlayerPrefs.SetInt("highScore",highScore);
		PlayerPrefs.SetInt("totalMoney",totalMoney);
		PlayerPrefs.SetInt("totalStars",totalStars);
		PlayerPrefs.SetInt("musicMuted",musicMuted);

		PlayerPrefs.SetInt("gamesPlayed",gamesPlayed);
		PlayerPrefs.SetInt("achDriftCount",achDriftCount);
		PlayerPrefs.SetInt("achDustbinCount",achDustbinCount);
		PlayerPrefs.SetInt("achThree",achThree);
		PlayerPrefs.SetInt("achFour",achFour);
		PlayerPrefs.SetInt("achFive",achFive);
		PlayerPrefs.SetInt("adsRemoved",adsRemoved);
        PlayerPrefs.SetInt("achConehitCount", achConehitCount);
        PlayerPrefs.SetInt("achEndlessPlaysCount", achEndlessPlaysCount);
		
		PlayerPrefs.SetInt("checkPointFailCount",checkPointFailCount);
		
		PlayerPrefs.SetInt("tutorialAlertDisplayed",tutorialAlertDisplayed);

        PlayerPrefs.SetInt("currentPlayerIndex", currentPlayerIndex);

        PlayerPrefs.SetInt("dayTotalGamesPlayed", dayTotalGamesPlayed);
        PlayerPrefs.SetInt("dayTotalScore", dayTotalScore);
        PlayerPrefs.SetInt("storedCurrentDay", storedCurrentDay);
        PlayerPrefs.SetInt("allTimeTotalScore", allTimeTotalScore);
        PlayerPrefs.SetInt("dayBestScore", dayBestScore);
	}
	
	
	/// <summary>
	/// Must run after GameVariables.achievements is filled, because both ScoresDemo arrays take
	/// their size from it and are replaced on every call. Most reads fall back to the field's
	/// current value, so a key that was never stored leaves the field unchanged instead of zeroing
	/// it.
	/// </summary>
	public static void  LoadGameSettings ()
	{
		ScoresDemo.achievementsCompleted = new bool[GameVariables.achievements.Length];
		ScoresDemo.achievementsClaimed = new bool[GameVariables.achievements.Length];
		int i;
				
		for(i = 0; i < ScoresDemo.achievementsCompleted.Length; i++)
		{
			
			// Each achievement index has one status key. 0 means not completed and 2 means
			// completed and claimed. Any other value, such as the 1 written by
			// PersitachievementsCompleted, means completed but unclaimed.
			int status =  PlayerPrefs.GetInt("achievementsCompleted" + i, 0);
			if(status == 0)
			{
				ScoresDemo.achievementsCompleted[i] = false;
				ScoresDemo.achievementsClaimed[i] = false;
			}
			else if(status == 2)
			{
				ScoresDemo.achievementsCompleted[i] = true;
				ScoresDemo.achievementsClaimed[i] = true;
			}
			else
			{
				ScoresDemo.achievementsCompleted[i] = true;
				ScoresDemo.achievementsClaimed[i] = false;
			}		
		}
		
		achievementRealNinja = PlayerPrefs.GetInt("achievementRealNinja",achievementRealNinja);
		achievementBuddha = PlayerPrefs.GetInt("achievementBuddha",achievementBuddha);
		achievementLightingFastBuddha = PlayerPrefs.GetInt("achievementLightingFastBuddha",achievementLightingFastBuddha);
		lifeTimeCoinsCollected = PlayerPrefs.GetInt("lifeTimeCoinsCollected",lifeTimeCoinsCollected);
		lifeTimeDash = PlayerPrefs.GetInt("lifeTimeDash",lifeTimeDash);
		lifeTimeShield = PlayerPrefs.GetInt("lifeTimeShield",lifeTimeShield);
		freeCoinsClaimedCounter = PlayerPrefs.GetInt("freeCoinsClaimedCounter",freeCoinsClaimedCounter);
		
		totalCharactersUnlocked = PlayerPrefs.GetInt("totalCharactersUnlocked",totalCharactersUnlocked);
		maxCoinCollectedInGame = PlayerPrefs.GetInt("maxCoinCollectedInGame",maxCoinCollectedInGame);
		
		highScore = PlayerPrefs.GetInt("highScore",highScore);
		totalMoney = PlayerPrefs.GetInt("totalMoney",totalMoney);
		totalStars = PlayerPrefs.GetInt("totalStars",totalStars);
		musicMuted = PlayerPrefs.GetInt("musicMuted",musicMuted);
		
		gamesPlayed = PlayerPrefs.GetInt("gamesPlayed",gamesPlayed);
		achDriftCount = PlayerPrefs.GetInt("achDriftCount",achDriftCount);
		achDustbinCount = PlayerPrefs.GetInt("achDustbinCount",achDustbinCount);
		achThree = PlayerPrefs.GetInt("achThree",achThree);
		achFour = PlayerPrefs.GetInt("achFour",achFour);
		achFive = PlayerPrefs.GetInt("achFive",achFive);
		adsRemoved = PlayerPrefs.GetInt("adsRemoved",adsRemoved);
		// Unlike the reads around it, this one falls back to 0 rather than the current value.
		achGlobalRankOneAchieved = PlayerPrefs.GetInt("achGlobalRankOneAchieved",0);
		currentPlayerIndex = PlayerPrefs.GetInt("currentPlayerIndex",currentPlayerIndex);
		ratedGame = PlayerPrefs.GetInt("ratedGame",ratedGame);
		
        achConehitCount = PlayerPrefs.GetInt("achConehitCount", achConehitCount);
        achEndlessPlaysCount = PlayerPrefs.GetInt("achEndlessPlaysCount", achEndlessPlaysCount);
		videoAdsCount = PlayerPrefs.GetInt("videoAdsCount",videoAdsCount);
		
		tutorialAlertDisplayed = PlayerPrefs.GetInt("tutorialAlertDisplayed",tutorialAlertDisplayed);
		checkPointFailCount = PlayerPrefs.GetInt("checkPointFailCount",checkPointFailCount);
		
		storedCurrentDay = PlayerPrefs.GetInt("storedCurrentDay",0);
		System.DateTime reference = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Local);
		// Counts whole local days since the reference moment; the int cast truncates the partial
		// day.
		int totalDays = (int)((DateTime.Now - reference).TotalDays);
		// A matching day reloads the daily totals. Otherwise the totals are zeroed and written at
		// once with the new day: with 100 stored and today 101, the next load on day 101 finds the
		// zeros.
		if(totalDays == storedCurrentDay)
		{
			dayTotalGamesPlayed = PlayerPrefs.GetInt("dayTotalGamesPlayed",0);
			dayTotalScore = PlayerPrefs.GetInt("dayTotalScore",0);
			dayBestScore = PlayerPrefs.GetInt("dayBestScore",0);
		}
		else
		{
			dayTotalGamesPlayed = 0;
			dayTotalScore = 0;
			dayBestScore = 0;
			
			storedCurrentDay = totalDays;
			PlayerPrefs.SetInt("storedCurrentDay",storedCurrentDay);
			PlayerPrefs.SetInt("dayTotalScore",dayTotalScore);
			PlayerPrefs.SetInt("dayBestScore",dayBestScore);
			PlayerPrefs.SetInt("dayTotalGamesPlayed",dayTotalGamesPlayed);
		}
		allTimeTotalScore = PlayerPrefs.GetInt("allTimeTotalScore",0);
	}
	
	
	/// <summary>
	/// Keeps only the best star count per mission and adds just the improvement to totalStars. With
	/// 2 stored, a new 3 adds 1 and stores 3, while a new 1 changes nothing. totalStars is
	/// persisted separately by SaveStarsInGame.
	/// </summary>
	public static void SaveStarValue(int area, int mission, int stars)
	{
		// The key is built by string concatenation, not addition: area 2 and mission 5 give
		// "stars25".
		int countedStars = PlayerPrefs.GetInt("stars" + area + mission,0);
		if(stars > countedStars)
		{
			totalStars += stars - countedStars;
			countedStars = stars;
			PlayerPrefs.SetInt("stars" + area + mission,countedStars);
		}
	}
	
	
	public static int LoadStarValue(int area, int mission)
	{
		return PlayerPrefs.GetInt("stars" + area +mission,0);
	}
	
	/// <summary>
	/// Changes only the in-memory total; SaveMoneyInGame persists it. The achievement check that
	/// follows looks at no money value, so this call simply serves as a trigger for it.
	/// </summary>
	public static void AddMoneyToVault(int money)
	{
		totalMoney += money;
		checkAndUnlockAcheivements();
	}
	
	/// <summary>
	/// GameManager.instance must exist here, because its state is set before the event fires.
	/// </summary>
	public static void SetState(GameState mGameState)
	{
        Game.gameState = mGameState;
        GameManager.instance.gameState = mGameState;
		// The null check is needed because invoking an event with no subscribers throws.
		if (Game.OnGameStateChanged != null)
            Game.OnGameStateChanged(mGameState);
        // Assigned only after the handlers have run, so inside an OnGameStateChanged handler
        // lastState still holds the state from the previous call.
        Game.lastState = Game.gameState;
	}
	
	
	internal static void SaveGamesPlayed ()
	{
		PlayerPrefs.SetInt("gamesPlayed",gamesPlayed);
	}
	
	internal static void SaveMusicStatus ()
	{
		PlayerPrefs.SetInt("musicMuted",musicMuted);
	}
	
	/// <summary>
	/// Returns 0 for a map that has no stored value, since GetInt defaults to 0.
	/// </summary>
	internal static int GetMaxUnlockedMapLevels (int map)
	{
		return PlayerPrefs.GetInt("maxLevelsMap" + map);
	}
	
	public static void SaveRatedGame (int rtdGame)
	{
		ratedGame = rtdGame;
		PlayerPrefs.SetInt("ratedGame",rtdGame);
	}
	
	public static void SaveStarsInGame ()
	{
		PlayerPrefs.SetInt("totalStars",totalStars);
	}
	
	public static void SaveMoneyInGame ()
	{
		PlayerPrefs.SetInt("totalMoney",totalMoney);
		checkAndUnlockAcheivements();
	}
	
	public static void SaveRemoveAds ()
	{
		PlayerPrefs.SetInt("adsRemoved",adsRemoved);
	}
	
	/// <summary>
	/// Creates ScoresDemo.achievementsSocialCompleted through initBackup if it is still null, then
	/// tests the slots in order. Slot i reports achievement number i + 1, and only while its flag
	/// is false. Thresholds within a group add up: a highScore of 100 on a fresh profile reports
	/// numbers 1, 2 and 3 in one pass.
	/// </summary>
	public static void checkAndUnlockAcheivements(bool SocialCheck = true)
	{
		if(ScoresDemo.achievementsSocialCompleted == null)
		{
			ScoresDemo.initBackup();
		}
		if (!ScoresDemo.achievementsSocialCompleted[0] && highScore >= 20) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 1);
		}
		if (!ScoresDemo.achievementsSocialCompleted[1] && highScore >= 40) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 2);
		}
		if (!ScoresDemo.achievementsSocialCompleted[2] && highScore >= 80) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 3);
		}
		if (!ScoresDemo.achievementsSocialCompleted[3] && highScore >= 200) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 4);
		}
		if (!ScoresDemo.achievementsSocialCompleted[4] && highScore >= 500) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 5);
		}

		// Coins in one game: slots 5 to 9 at 5, 10, 20, 40 and 80.
		if (!ScoresDemo.achievementsSocialCompleted[5] && maxCoinCollectedInGame >= 5) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 6);
		}
		if (!ScoresDemo.achievementsSocialCompleted[6] && maxCoinCollectedInGame >= 10) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 7);
		}
		if (!ScoresDemo.achievementsSocialCompleted[7] && maxCoinCollectedInGame >= 20) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 8);
		}
		if (!ScoresDemo.achievementsSocialCompleted[8] && maxCoinCollectedInGame >= 40) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 9);
		}
		if (!ScoresDemo.achievementsSocialCompleted[9] && maxCoinCollectedInGame >= 80) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 10);
		}

		// Characters unlocked: slots 10 to 13 at 2, 4, 6 and 8.
		if (!ScoresDemo.achievementsSocialCompleted[10] && totalCharactersUnlocked >= 2) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 11);
		}
		if (!ScoresDemo.achievementsSocialCompleted[11] && totalCharactersUnlocked >= 4) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 12);
		}
		if (!ScoresDemo.achievementsSocialCompleted[12] && totalCharactersUnlocked >= 6) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 13);
		}
		if (!ScoresDemo.achievementsSocialCompleted[13] && totalCharactersUnlocked >= 8) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 14);
		}

		// Games played: slots 14 to 19 at 10, 30, 50, 100, 300 and 500.
		if (!ScoresDemo.achievementsSocialCompleted[14] && gamesPlayed >= 10) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 15);
		}
		if (!ScoresDemo.achievementsSocialCompleted[15] && gamesPlayed >= 30) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 16);
		}
		if (!ScoresDemo.achievementsSocialCompleted[16] && gamesPlayed >= 50) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 17);
		}
		if (!ScoresDemo.achievementsSocialCompleted[17] && gamesPlayed >= 100) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 18);
		}
		if (!ScoresDemo.achievementsSocialCompleted[18] && gamesPlayed >= 300) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 19);
		}
		if (!ScoresDemo.achievementsSocialCompleted[19] && gamesPlayed >= 500) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 20);
		}

		// Lifetime coins: slots 20 to 24 at 100, 200, 500, 1000 and 5000.
		if (!ScoresDemo.achievementsSocialCompleted[20] && lifeTimeCoinsCollected >= 100) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 21);
		}
		if (!ScoresDemo.achievementsSocialCompleted[21] && lifeTimeCoinsCollected >= 200) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 22);
		}
		if (!ScoresDemo.achievementsSocialCompleted[22] && lifeTimeCoinsCollected >= 500) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 23);
		}
		if (!ScoresDemo.achievementsSocialCompleted[23] && lifeTimeCoinsCollected >= 1000) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 24);
		}
		if (!ScoresDemo.achievementsSocialCompleted[24] && lifeTimeCoinsCollected >= 5000) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 25);
		}

		// Slot 25 is the last one checked, so achievementsSocialCompleted needs at least 26
		// entries.
		if (!ScoresDemo.achievementsSocialCompleted[25] && freeCoinsClaimedCounter >= 50) {
			ScoresDemo.ReportAchievementButton_Clicked(SocialCheck, 26);
		}

	}

	/// <summary>
	/// Reads and writes PlayerPrefs on every access with no static copy, and returns 1000 when the
	/// key is unset.
	/// </summary>
	public static int minUpgradeCash {
		get {
			return PlayerPrefs.GetInt("minUpgradeCash", 1000);
		}
		set {
			PlayerPrefs.SetInt("minUpgradeCash", value);
		}
	}

	/// <summary>
	/// Same direct PlayerPrefs access, with a default of 1.
	/// </summary>
	public static int carPurchaseCount {
		get {
			return PlayerPrefs.GetInt("carPurchaseCount", 1);
		}
		set {
			PlayerPrefs.SetInt("carPurchaseCount", value);
		}
	}
	
	public static void SaveGlobalRankOneAchievement ()
	{
		PlayerPrefs.SetInt("achGlobalRankOneAchieved",achGlobalRankOneAchieved);
	}
	
	/// <summary>
	/// Rebuilds the total from the per-mission best values instead of using totalStars. It sums 3
	/// areas by 14 missions, 42 keys in all, each 0 when unset.
	/// </summary>
	public static int LoadTotalStars ()
	{
		int countedStars = 0;
		for(int area = 0; area < 3; area++)
	    {
	        for(int mission = 0; mission < 14; mission++)
	        {
	        	 countedStars += LoadStarValue(area,mission);
	        }
	    }
	    return countedStars;
	}
	
	public static void SaveVideoAdsCount ()
	{
		PlayerPrefs.SetInt("videoAdsCount",videoAdsCount);
	}
	
	public static void SaveTutorialDisplayedState ()
	{
		PlayerPrefs.SetInt("tutorialAlertDisplayed",tutorialAlertDisplayed);
	}

	/// <summary>
	/// Writes 1 if the in-memory flag is set and 0 otherwise, replacing any stored status,
	/// including a claimed 2.
	/// </summary>
	public static void PersitachievementsCompleted(int i ) {	
		PlayerPrefs.SetInt("achievementsCompleted" + i, (ScoresDemo.achievementsCompleted[i] ? 1 : 0));
	}
	
	public static void SaveCheckPointFailCount ()
	{
		PlayerPrefs.SetInt("checkPointFailCount",checkPointFailCount);
	}
	
	/// <summary>
	/// Stores status 2 and marks the claim in memory, leaving the in-memory completed flag as it
	/// is.
	/// </summary>
	public static void PersitAchievementsClaimed(int i) {			
		PlayerPrefs.SetInt("achievementsCompleted" + i, 2);
		ScoresDemo.achievementsClaimed[i] = true;
	}
	
	/// <summary>
	/// Reads only the in-memory array, so LoadGameSettings must have created it first.
	/// </summary>
	public static bool LoadAchievementClaimed (int i)
	{
		return ScoresDemo.achievementsClaimed[i];
	}

    /// <summary>
    /// Character 0 counts as unlocked without a stored key, and any other character needs a 1
    /// stored under its name. The array is indexed before the zero check, so charID must be a valid
    /// index even for 0.
    /// </summary>
    public static bool CheckCharacterUnlocked(int charID)
    {
		GameData.GameCharacter character = GameData.instance.characterData[charID];
		if(charID == 0)
		{
			return true;
		}
		int charPrefs = PlayerPrefs.GetInt(character.name);
        return charPrefs == 1;
    }

	/// <summary>
	/// Marks the character at currentPlayerIndex as bought, so set that index first. The key is the
	/// character's name, the same key CheckCharacterUnlocked reads.
	/// </summary>
	internal static void SavePurchasedCharacter ()
	{
		GameData.GameCharacter character = GameData.instance.characterData[currentPlayerIndex];
		PlayerPrefs.SetInt(character.name,1);
	}
	
	internal static void SaveCurrentCharacter ()
	{
		PlayerPrefs.SetInt("currentPlayerIndex",currentPlayerIndex);
	}
}
