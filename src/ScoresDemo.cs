/*
 * Configures Reign's ScoreManager with one leaderboard and one achievement per GameVariables
 * entry, and bridges sign-in, leaderboard and achievement calls from the game UI. Create builds a
 * persistent singleton whose createScoresDemo starts Init. createdCallback then authenticates,
 * authenticateCallback records sign-in and requests achievements, and requestAchievementsCallback
 * syncs completion flags. Static bool arrays indexed by achievement number minus one track local
 * completion, completion known to the service, and achievements earned in gameplay. A five-second
 * timer forces the one-time post-login UI steps if authentication never calls back.
 */
using UnityEngine;
using Reign;
using System;
using GoogleMobileAds.Api;

public class ScoresDemo : MonoBehaviour
{
	private static bool created = false;
	public static ScoresDemo singleton = null;
	public static Vector3 positionGPlus = new Vector3( 0f, 0f, 0f);
	/// <summary>
	/// Set once the first authenticateCallback runs, whether real or forced by callbackupAndroid.
	/// It gates the one-time hiding of the loading screen, showing of the Google+ button and ads,
	/// and start of the music.
	/// </summary>
	public static bool loginFunctionCalled = false;
	public static string packageName = "com.velrinor.avoid";
	public static int gPlusSize = 3; // size of Gplus Icon 0 to 3


    /// <summary>
    /// leaderboardScreen and leaderboardGmId remember the last request or report.
    /// reportScoreCallback uses them to re-request the same leaderboard, and
    /// ShowLeaderboardsButton_Clicked picks its page from leaderboardGmId.
    /// </summary>
    public LeaderboardScreen leaderboardScreen;
    public bool isSignedIn = false;
    public int leaderboardGmId = 1; // to know for which leaderboard score request

	/// <summary>
	/// Builds the singleton on the first call only, so ScoreManager.Init runs once;
	/// DontDestroyOnLoad keeps it across scene loads.
	/// </summary>
	public static ScoresDemo Create(){
		
		if (singleton == null)
		{
			GameObject gameObj = new GameObject();
			singleton = gameObj.AddComponent<ScoresDemo>();
			singleton.name = "ScoresDemo";			
			singleton.createScoresDemo();
			DontDestroyOnLoad(singleton);
		}
		return singleton;		
	}
    /// <summary>
    /// Indexed by achievement number minus one. achievementsCompleted is local progress persisted
    /// through Game. achievementsSocialCompleted marks IDs already sent to or confirmed by the
    /// service. r_achievementsInGame marks achievements unlocked through the non-social path.
    /// achievementsCompleted and r_achievementsInGame must be allocated before
    /// ReportAchievementButton_Clicked, requestAchievementsCallback or
    /// CheckGameplayAchievementUnlocked run.
    /// </summary>
    public static bool[] achievementsCompleted;
    public static bool[] achievementsSocialCompleted;
    public static bool[] achievementsClaimed;
    public static bool[] r_achievementsInGame;


    /// <summary>
    /// Reallocates achievementsSocialCompleted at the size of GameVariables.achievements with every
    /// entry false, discarding any flags set earlier.
    /// </summary>
    public static void initBackup()
    {
		int totalLength = GameVariables.achievements.Length;
		achievementsSocialCompleted = new bool[totalLength];
		for (int i = 0; i < achievementsSocialCompleted.Length; i++) {
			if (i < achievementsSocialCompleted.Length) {
				achievementsSocialCompleted [i] = false;
			}
		}
	}
    internal AchievementDesc[] achievements;

    /// <summary>
    /// Every platform's ReignScores entry gets the same fixed Guid. The achievement counts as done
    /// at 100 percent in one step, and iOSID falls back to its default when a caller omits it.
    /// </summary>
    private AchievementDesc createAchievements(string id, string name, string description, string googlePlayId, string iOSID = "iosID")
    {
        AchievementDesc achievementDesc = new AchievementDesc();
        Guid guid = new Guid("352ce53d-142f-4a10-a4fb-804ad38be879");
        achievementDesc.ID = id;
        achievementDesc.Name = name;
        achievementDesc.Desc = description;
        achievementDesc.PercentCompletedAtValue = 100;
        achievementDesc.IsIncremental = false;
        achievementDesc.Editor_ReignScores_ID = guid;
        achievementDesc.WinRT_ReignScores_ID = guid;
        achievementDesc.WP8_ReignScores_ID = guid;
        achievementDesc.BB10_ReignScores_ID = guid;
        achievementDesc.iOS_ReignScores_ID = guid;
        achievementDesc.iOS_GameCenter_ID = iOSID;
        achievementDesc.Android_ReignScores_ID = guid;
        achievementDesc.Android_GooglePlay_ID = googlePlayId;
		achievementDesc.Android_GameCircle_ID = string.Empty;
		
		achievementDesc.Win32_ReignScores_ID = guid;
		achievementDesc.OSX_ReignScores_ID = guid;
		achievementDesc.Linux_ReignScores_ID = guid;
        return achievementDesc;
    }

    public void createScoresDemo()
    {

        // Only one leaderboard, "Level1", is described here; its scores are whole numbers sorted
        // highest first.
        LeaderboardDesc[] leaderboardDescs = new LeaderboardDesc[] { new LeaderboardDesc() };
        Guid guid = new Guid("f55e3800-eacd-4728-ae4f-31b00aaa63bf");
        leaderboardDescs[0].SortOrder = LeaderboardSortOrders.HighToLow;
        leaderboardDescs[0].ScoreFormat = LeaderbaordScoreFormats.Whole;
        leaderboardDescs[0].ScoreFormat_DecimalPlaces = 0;
        leaderboardDescs[0].ScoreTimeFormat = LeaderboardScoreTimeFormats.Seconds;
        leaderboardDescs[0].ID = "Level1";
		leaderboardDescs[0].Desc = "Level1 Desc...";
        leaderboardDescs[0].Editor_ReignScores_ID = guid;
        leaderboardDescs[0].WinRT_ReignScores_ID = guid;
        leaderboardDescs[0].WP8_ReignScores_ID = guid;
        leaderboardDescs[0].BB10_ReignScores_ID = guid;
        leaderboardDescs[0].iOS_ReignScores_ID = guid;
		leaderboardDescs[0].iOS_GameCenter_ID = "com.velrinor.avoid.hiscore";
        leaderboardDescs[0].Android_ReignScores_ID = guid;
		leaderboardDescs[0].Android_GooglePlay_ID = "YOUR_GOOGLE_PLAY_LEADERBOARD_ID";
        leaderboardDescs[0].Android_GameCircle_ID = string.Empty;
        leaderboardDescs[0].Win32_ReignScores_ID = guid;
        leaderboardDescs[0].OSX_ReignScores_ID = guid;
        leaderboardDescs[0].Linux_ReignScores_ID = guid;

        int totalLength = GameVariables.achievements.Length;

        // Achievement IDs are "Achievement" plus a 1-based index, so GameVariables entry 0 becomes
        // Achievement1. ReportAchievementButton_Clicked and requestAchievementsCallback build the
        // same IDs, so this numbering must stay in step.
        achievements = new AchievementDesc[totalLength];

        achievementsSocialCompleted = new bool[achievements.Length];
		
		
		for(int i=0;i<achievementsSocialCompleted.Length;i++) {
			if(i < achievementsSocialCompleted.Length){
				achievementsSocialCompleted[i] = false;			
			}
			achievements[i] =  createAchievements("Achievement" + (i+1), GameVariables.achievements[i].name, GameVariables.achievements[i].description, GameVariables.achievements[i].id_Android, GameVariables.achievements[i].id_iOS);
		}

		// Android uses Google Play and iOS uses Game Center, while the other platforms use
		// ReignScores. positionGPlus is truncated to int for the Google+ button position, and
		// createdCallback runs when setup finishes.
		ScoreManager.Init(new ScoreDesc
		                  {
			ReignScores_ServicesURL = "http://localhost:5537/Services/",
			/* ReignScores GameKey / UserKey below: When the services get set the GameKey 
			 * and UserKey will get shown to you.  They should not be made public and need to stay
			 * exactly the same when you open future version of ReignScores or Reign Turns or you will loss all of the data.  
			 * It is best to make a backup copy of the Reign Scores folder when opening a new version as well.  
			 * The only exception to this is the development GameKey and UserKey which can be modified to allow you to test
			 * new code.  The UserKey is extra security just incase someone gets the GameKey + is great for 
			 * native ad serving.
			 */ 
			ReignScores_GameKey = "YOUR_REIGN_SCORES_GAME_KEY",
			ReignScores_UserKey = "YOUR_REIGN_SCORES_USER_KEY",
			// Insert details for other platforms you want:
			
			LeaderboardDescs = leaderboardDescs,
			AchievementDescs = achievements,
			
			// Needed in every build:
			Editor_ScoreAPI = ScoreAPIs.ReignScores,
			Editor_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID",
			
			WinRT_ScoreAPI = ScoreAPIs.ReignScores,
			WinRT_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID",
			
			WP8_ScoreAPI = ScoreAPIs.ReignScores,
			WP8_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID",
			
			BB10_ScoreAPI = ScoreAPIs.ReignScores,
			BB10_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID",
			
			iOS_ScoreAPI = ScoreAPIs.GameCenter,
			iOS_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID",
			
			Android_ScoreAPI = ScoreAPIs.Google_Play,
			Android_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID",
			
			Win32_ScoreAPI = ScoreAPIs.ReignScores,
            Win32_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID",
			
			OSX_ScoreAPI = ScoreAPIs.ReignScores,
			OSX_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID",
			
			Linux_ScoreAPI = ScoreAPIs.ReignScores,
			Linux_ReignScores_GameID = "YOUR_REIGN_SCORES_GAME_ID"
						  }, createdCallback,(int)positionGPlus.x,(int)positionGPlus.y,packageName);
		
		// If no authentication result has arrived within five seconds, callbackupAndroid forces a
		// failed authenticateCallback, so the loading screen and other one-time steps are not left
		// waiting.
		if (!loginFunctionCalled) {
			Invoke ("callbackupAndroid", 5.0f);
		}
	}
	/// <summary>
	/// Checks loginFunctionCalled again, because a real callback may have arrived during the delay.
	/// The forced call never sets isSignedIn.
	/// </summary>
	public static void callbackupAndroid() {
		if (!loginFunctionCalled) {
			if (singleton) {
				singleton.authenticateCallback (false, "Manual Sam");
			}
		}
	}
    #region Menu Static Functions

    private void BackButton_Clicked()
    {
        if (singleton == null)
            return;


		Application.LoadLevel ("MainDemo");
    }

    private void LogoutButton_Clicked()
    {
        if (singleton == null)
            return;

        ScoreManager.Logout();
    }

    /// <summary>
    /// Requests ranks 1 through 5 of "Level1" when the id is 1, and of "Level2" for any other
    /// value; requestScoresCallback handles the result.
    /// </summary>
    public void requestScoreButton_Clicked(int leaderBoardid, LeaderboardScreen ldsc)
    {
        if (singleton == null)
            return;

        leaderboardScreen = ldsc;
        leaderboardGmId = leaderBoardid;
        if (leaderBoardid == 1)
        {
			ScoreManager.RequestScores("Level1", 1, 5, requestScoresCallback);
        }
        else
        {
			ScoreManager.RequestScores("Level2", 1,  5, requestScoresCallback);
        }
    }

    /// <summary>
    /// Ignored until signed in. On success, reportScoreCallback re-requests the same leaderboard,
    /// whose callback runs Game.checkAndUnlockAcheivements.
    /// </summary>
    public void ReportScoreButton_Clicked(int leaderBoardid,float score,LeaderboardScreen ldsc)
    {
        
        if (singleton == null || !isSignedIn)
            return;

        leaderboardScreen = ldsc;
        leaderboardGmId = leaderBoardid;
        if (leaderBoardid == 1)
        {
			
			ScoreManager.ReportScore("Level1", score, reportScoreCallback);
        }
        else
        {
			
			ScoreManager.ReportScore("Level2", score, reportScoreCallback);
        }
    }

    /// <summary>
    /// achievementNumber is 1-based. Without socialCheck, the achievement is only marked and
    /// persisted locally and flagged in r_achievementsInGame. With socialCheck, and only when
    /// signed in, the local flag is set and the achievement is reported at 100 percent once,
    /// guarded by achievementsSocialCompleted. Example: number 3 uses index 2 and reports
    /// "Achievement3".
    /// </summary>
    public static void ReportAchievementButton_Clicked(bool socialCheck,int achievementNumber)
    {
		if (!socialCheck) {
			if (achievementNumber - 1 < achievementsCompleted.Length) {
				if (!achievementsCompleted [achievementNumber - 1]) {
					achievementsCompleted [achievementNumber - 1] = true;
					Game.PersitachievementsCompleted (achievementNumber - 1);
					r_achievementsInGame [achievementNumber - 1] = true;
				}
			}
			return;
		}

        if (singleton == null || !singleton.isSignedIn)
            return;

        if (achievementNumber - 1 < achievementsCompleted.Length)
        {
            if (!achievementsCompleted[achievementNumber - 1])
            {
                achievementsCompleted[achievementNumber - 1] = true;
                Game.PersitachievementsCompleted(achievementNumber - 1);
            }
        }


        if (achievementNumber - 1 < achievementsSocialCompleted.Length )
            if (!achievementsSocialCompleted[achievementNumber - 1])
            {
                // The flag is set before the report call, so a second click does not report again,
                // even if this report fails.
                achievementsSocialCompleted[achievementNumber - 1] = true;

                string id = "Achievement" + achievementNumber;
                ScoreManager.ReportAchievement(id, 100f, singleton.reportAchievementCallback);
            }
    }

    /// <summary>
    /// When signed out, ScreenHandler shows its logged-out leaderboard UI instead of the native
    /// page.
    /// </summary>
    public void ShowLeaderboardsButton_Clicked()
    {
        if (singleton == null)
            return;

        if (!isSignedIn)
        {
			ScreenHandler.instance.enableLeaderUIForGoogleLogOut();
            return;
        }

        if (leaderboardGmId == 1)
        {
			ScoreManager.ShowNativeScoresPage("Level1", showNativePageCallback);
        }
        else
        {
			ScoreManager.ShowNativeScoresPage("Level2", showNativePageCallback);
        }
        
    }

    public void ShowAchievementsButton_Clicked()
    {
        if (singleton == null)
            return;

        if (!isSignedIn)
        {

			ScreenHandler.instance.enableAchievementUIForGoogleLogOut();
			return;
        }

        ScoreManager.ShowNativeAchievementsPage(showNativePageCallback);

    }

    /// <summary>
    /// Authentication starts only after a successful Init. A failed Init just logs, leaving
    /// callbackupAndroid to finish the login steps.
    /// </summary>
    private void createdCallback(bool success, string errorMessage)
    {
        if (singleton == null)
            return;

        if (!success)
        {				
            Debug.LogError(errorMessage);
        }
        else
        {				
            ScoreManager.Authenticate(authenticateCallback);
        }
    }
    /// <summary>
    /// Formats a score in seconds as a TimeSpan string; for example, 125 becomes 00:02:05.
    /// </summary>
    private void scoreFormatCallback(long score, out string scoreValue)
    {
        scoreValue = System.TimeSpan.FromSeconds(score).ToString();
    }
    /// <summary>
    /// isSignedIn only ever becomes true here, and a failure leaves the previous value. The UI
    /// steps under loginFunctionCalled run once, for whichever call arrives first.
    /// </summary>
    public void authenticateCallback(bool succeeded, string errorMessage)
    {
        Debug.Log("Authenticated: " + succeeded);
		if (ScreenHandler.instance && !loginFunctionCalled) {
			ScreenHandler.instance.loadingScreen.SetActive (false);
		}
		if (!succeeded && errorMessage != null)
        {
            Debug.LogError(errorMessage);
        }
        else if (succeeded) {
            isSignedIn = true;

        }

        if (succeeded)
        {
            ScoreManager.RequestAchievements(requestAchievementsCallback);
        }
		if (!loginFunctionCalled) {
			GooglePlusUpdate(true);
			AdsDemo.visibilityChangeAd(true);

			if (AudioManager.instance)
				AudioManager.instance.PlayGameplaySTK();
		}
		loginFunctionCalled = true;
    }
    private void requestAchievementsCallback(Achievement[] achievements, bool succeeded, string errorMessage)
    {
        if (succeeded)
        {
            Debug.Log("Got Achievement count: " + achievements.Length);

            foreach (Achievement achievement in achievements)
            {
                Debug.Log(string.Format("Achievement {0} PercentCompleted {1} iosid {2}", achievement.ID, achievement.PercentComplete, achievement.Name));

                // Matches each service achievement to an index through the same "Achievement" plus
                // index+1 naming. One at 100 percent or more is marked social-complete and, if it
                // is new locally, persisted through Game.
                for (int i = 0; i < achievementsSocialCompleted.Length; i++)
                {
                    if (achievement.ID.Equals("Achievement" + (i+1))) 
                    {
                        if (achievement.PercentComplete >= 100)
                        {
                            achievementsSocialCompleted[i] = true;
                            if (!achievementsCompleted[i])
                            {
                                achievementsCompleted[i] = true;
                                Game.PersitachievementsCompleted(i);
                            }
                        }

                    }
                }


            }

        }
        else
        {
            string error = "Request Achievements Error: " + errorMessage;
            Debug.LogError(error);
        }
    }
    private void showNativePageCallback(bool succeeded, string errorMessage)
    {
        Debug.Log("Show Native Page: " + succeeded);

        if (!succeeded)
        {
            Debug.LogError(errorMessage);
        }
    }

    /// <summary>
    /// A successful report refreshes the leaderboard last stored by ReportScoreButton_Clicked.
    /// </summary>
    private void reportScoreCallback(bool succeeded, string errorMessage)
    {
        if(succeeded)
		requestScoreButton_Clicked(leaderboardGmId,leaderboardScreen);
    }

    /// <summary>
    /// The score data is not read; any response, success or failure, triggers an achievement check.
    /// </summary>
    private void requestScoresCallback(string scores, bool succeeded, string errorMessage)
    {
        Game.checkAndUnlockAcheivements(true);

    }

    private void reportAchievementCallback(bool succeeded, string errorMessage)
    {
        Debug.Log("Report Achievement Done: " + succeeded);
    }

	/// <summary>
	/// Shows or hides the Google+ button at positionGPlus, at size gPlusSize.
	/// </summary>
	public void GooglePlusUpdate(bool visibilty) {
		ScoreManager.GooglePlusUpdate (packageName, (int)positionGPlus.x, (int)positionGPlus.y, visibilty, gPlusSize);
	}

	public void GooglePlusVisibility(bool visibilty) {
		ScoreManager.GooglePlusVisibility (visibilty);

	}
	/// <summary>
	/// Returns true if any achievement is both locally completed and flagged in
	/// r_achievementsInGame. Both arrays must be at least as long as GameVariables.achievements.
	/// </summary>
	public static bool CheckGameplayAchievementUnlocked() {

		for(int i = 0; i< GameVariables.achievements.Length;i++) {
			if (achievementsCompleted [i] == true && r_achievementsInGame [i] == true) {
				return true;
			}
		}
		return false;
	}


    #endregion

}
