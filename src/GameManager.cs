/*
 * Runs one gameplay session as a per-scene instance. Start either restarts play at once or enters
 * the Ready state, and StartGame switches to Running and shows the HUD. GameOver either shows the
 * game over screens with score submission and an ad check, or only hides the gameplay screen.
 * Pausing freezes Time.timeScale at 0. Resuming runs a three-step countdown in Update, measured in
 * real time because scaled time is stopped, then restores Game.timeScaleInGame. Losing focus or
 * the app pausing during a run calls PauseGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ChartboostSDK;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameState gameState;
    internal bool isGameOver;

    //Delayed Manager Variable
    private bool canEvaluate;
    /// <summary>
    /// Countdown state: steps is the tick count, stepCount the ticks done, startTime the real time
    /// of the last tick, and delay the seconds between ticks.
    /// </summary>
    private int steps;
    private int stepCount;
    private float startTime = -1;
    private float delay = -1;

    internal bool timeUp;
    
    public int tutorialState = -1;
    private bool tutorialLevel;
    
    void Awake()
    {
        // The last Awake wins, and OnDestroy clears it, so callers must handle a null instance
        // once the scene unloads.
        instance = this;
    }

    void Start()
    {
        // A restart skips the Ready state and starts play through the main menu's play handler.
        if (Game.lastState == GameState.Restart)
        {
            ScreenHandler.instance.mainMenuScreen.BtnPlayGame();
        }
        else
        {
            Game.SetState(GameState.Ready);
        }
        
        try
        {
            // The screen may sleep after 120 seconds idle; any exception from setting this is
            // ignored.
            Screen.sleepTimeout = 120;
        }
        catch
        {
        }
        if (AudioManager.instance != null)
        {
            AudioManager.instance.PlayGameplaySTK();
            // Applies the saved mute setting to every active source now that gameplay music is on.
            AudioManager.instance.MuteGamePlayWhenAudioIsStopped();
        }
    }

	internal void GameOver(bool mGameOver)
	{   
        Game.SetState(GameState.GameOver);
        isGameOver = mGameOver;
        // true goes to the game over screens and reports Mission_Failed. false only hides the
        // gameplay screen and reports Mission_Completed.
        if (isGameOver)
        {
            EnableGameOverScreens();
            if (AnalyticsDemo.instance != null)
            {  
                AnalyticsDemo.instance.MissionOverAnalytic("Mission_Failed");
            }
        }
        else
        { 
            ScreenHandler.instance.gameplayScreen.SetActive(false);
            if (AnalyticsDemo.instance != null)
            {
                AnalyticsDemo.instance.MissionOverAnalytic("Mission_Completed");
            }
        }
	}

    internal void EnableGameOverScreens()
    {
        Game.gamesPlayed++;
        Game.SaveGamesPlayed();
        ScreenHandler.instance.gameplayScreen.SetActive(false);
        ScreenHandler.instance.EnableGameoverSceen();
        int score = ScoreVelrinorManager.instance.score;
        AudioManager.instance.PlayGameOverTimeUp();
        
        //API CALL FOR SCORE SUBMISSION
        int mode = 0;
        if (ScoresDemo.singleton)
		{
			// The same mode variable gives 1 for ScoresDemo and 0 for VelrinorBoard.
			ScoresDemo.singleton.ReportScoreButton_Clicked(mode+1, score,  ScreenHandler.instance.leaderboardScreen);
		}
        VelrinorBoard.instance.SubmitScore(ScreenHandler.instance.leaderboardScreen, score, mode);
        if (AnalyticsDemo.instance != null)
        {
            AnalyticsDemo.instance.LeaderboardAnalytic("Leaderboard-Score", score);
        }
        // Invoke finds the ad check by name half a second later, so renaming showads silently
        // stops it.
        Invoke("showads",0.5f);
    }

    public void showads()
    {
        // Nothing here runs once adsRemoved is nonzero, including the rate and share prompts.
        if (Game.adsRemoved == 0)
        {
            bool canShowAd = false;
            // No ad in the first 10 games. After that, every sixth game or a score of 30 or more
            // always shows one, and a score of 10 to 29 gets a 1 in 3 chance from Random.Range(0,
            // 3). For example, game 12 shows one, and game 13 with score 15 has a third of a
            // chance.
            if (Game.gamesPlayed <= 10)
            {
                canShowAd = false;
            }
            else if ((Game.gamesPlayed % 6) == 0 || ScoreVelrinorManager.instance.score >= 30)
            {
                canShowAd = true;
            }
            else if (ScoreVelrinorManager.instance.score >= 10 && Random.Range(0, 3) == 1)
            {
                canShowAd = true;
            }

            if (canShowAd)
            {
                // Tries facebookIntertesads first, then a cached InterstitialAdDemo ad. Otherwise
                // it caches one for next time and falls back to Chartboost, showing its home
                // screen interstitial if one is cached or caching one if not.
                if( (facebookIntertesads.instance != null) && (facebookIntertesads.instance.isAdLoaded()))
                {
                    facebookIntertesads.instance.ShowInterstitial();
                }
                else if( InterstitialAdDemo.AdCachedStatus())
                {
                    InterstitialAdDemo.showAdClicked();
                }
                else
                {
                    InterstitialAdDemo.cacheAd();

                    if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                    {
                        Chartboost.showInterstitial(CBLocation.HomeScreen);
                    }
                    else
                    {
                        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
                    }
                }
            }

            // Unrated players get a prompt every fifth game: the share screen on multiples of 10,
            // the review screen otherwise. For example, game 15 reviews and game 20 shares. Rated
            // players see only the share screen, every tenth game.
            if( Game.ratedGame == 0 && ((Game.gamesPlayed % 5 ==0) ) )
            {
                if ((Game.gamesPlayed %10) == 0) 
                {
                        ScreenHandler.instance.shareGameScreen.gameObject.SetActive (true);
                } else 
                {
                    ScreenHandler.instance.reviewGameScreen.SetActive(true);
                }
            }
            else if ((Game.ratedGame != 0 ) && ( (Game.gamesPlayed % 10) == 0) )
            {
                ScreenHandler.instance.shareGameScreen.gameObject.SetActive(true);
            }
        }
    }

    internal void StartGame()
    {
        Game.SetState(GameState.Running);

        // With tutorialLevel set, only the analytic is sent; the HUD and player start are left
        // out.
        if (tutorialLevel)
        {
            if (AnalyticsDemo.instance != null)
            {
                AnalyticsDemo.instance.MissionsAnalytic("Tutorial_Level");
            }

        }
        else
        {
            ScreenHandler.instance.EnableGameplayHUDSceen();
            ScreenHandler.instance.mainMenuScreen.gameObject.SetActive(false);
            PlayerMoveX.instance.startGame();
            if (AnalyticsDemo.instance != null)
            {
                AnalyticsDemo.instance.MissionsAnalytic("Game_Start");
            }
        }
    }
    internal void PauseGame()
    {
        ScreenHandler.instance.EnablePauseSceen();
        // When Game.lastState is Ready, neither this nor ResumeGame changes the state.
        if (Game.lastState != GameState.Ready)
        {
            Game.SetState(GameState.Paused);
        }
        Time.timeScale = 0;
        // Cancels any countdown in progress, so pausing during one keeps time frozen.
        canEvaluate = false;
        AudioManager.instance.MuteGamePlay();
    }

    internal void ResumeGame()
    {
        if (Game.lastState != GameState.Ready)
        {
            Game.SetState(GameState.Running);
        }
        // Time stays frozen here; the countdown in Update restores the time scale after two
        // seconds.
        ResumeGameDelayed(2f);
        AudioManager.instance.UnmuteMuteGamePlay();
    }
    void ResumeGameDelayed(float mDelay)
    {
        startTime = Time.realtimeSinceStartup;
        canEvaluate = true;
        steps = 3;
        // 2 seconds over 3 steps gives about 0.67 s per tick, showing 3, 2 and 1 before play
        // resumes.
        delay = mDelay / steps;

        HudScreen.instance.resumeTimeLabel.gameObject.SetActive(true);
        HudScreen.instance.resumeTimeLabel.text = steps.ToString();
        // counterColors needs at least steps entries; the color index counts down from steps-1 to
        // 0 along with the label.
        HudScreen.instance.resumeTimeLabel.color = HudScreen.instance.counterColors[steps - 1];
        stepCount = 0;
    }
    void ChangeTimeScaleToRunning()
    {
        Time.timeScale = Game.timeScaleInGame;
    }
    void Update()
    {
        // Real time is used because Time.timeScale is 0 during the countdown, so scaled time would
        // not advance.
        if (canEvaluate && Time.realtimeSinceStartup - startTime > delay)
        {
            stepCount++;
            HudScreen.instance.resumeTimeLabel.text = (steps-stepCount).ToString();
            if (stepCount >= steps)
            {
                HudScreen.instance.resumeTimeLabel.text = string.Empty;
                ChangeTimeScaleToRunning();
                canEvaluate = false;
                HudScreen.instance.resumeTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                HudScreen.instance.resumeTimeLabel.color = HudScreen.instance.counterColors[steps - stepCount - 1];
                startTime = Time.realtimeSinceStartup;
            }
        }
    }
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Losing focus or leaving the app mid-run (Status.Running) opens the pause screen, so play does
    /// not carry on unseen.
    /// </summary>
    void OnApplicationPause(bool status)
    {
        if (status)
        {
            if (PlayerMoveX.GameStatus != (int) Status.Running)
                return;
            PauseGame();
        }
    }

    void OnApplicationFocus(bool status)
    {
        if (status == false)
        {
            // A focus loss pauses under the same running check as the application pause.
            if (PlayerMoveX.GameStatus != (int) Status.Running)
                return;
            PauseGame();
        }
    }
}
