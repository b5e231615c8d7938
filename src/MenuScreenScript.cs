using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

//Menu Screen Controller/Handler
public class MenuScreenScript : MonoBehaviour
{
    #region Public Variables
    public Text moneyText;                                                                  //Money Text reference to be set at start.
    public Text starsText;                                                                  //Stars Text reference to be set at start.
	#endregion

    #region Tween Reference
    public UITweenPosition frameTitle;
    public UITweenPosition frameLeft;
    public UITweenPosition frameRight;
    public Image googlePlusButtonPosition;
    #endregion

    /// <summary>
    /// Shows money and stars, places the Google+ button and sets up the ad, purchase, social and analytics services.
    /// </summary>
    private void Start()
    {
        moneyText.text = Game.totalMoney.ToString();
        starsText.text = Game.totalStars.ToString();
        ScoresDemo.positionGPlus = googlePlusButtonPosition.rectTransform.position;
        // Shifts the anchor left by 32 units scaled by the root canvas scale, so the offset stays
        // the same size on screen at any canvas scale.
        ScoresDemo.positionGPlus.x = googlePlusButtonPosition.rectTransform.position.x - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.x;
        // Mirrors the button's y about the root's y (2 * rootY - buttonY), then moves it 32 scaled
        // units down; e.g. root y 400, button y 700, scale 1 gives 400*2 - 700 - 32 = 68.
        ScoresDemo.positionGPlus.y = googlePlusButtonPosition.rectTransform.root.transform.position.y * 2f - googlePlusButtonPosition.rectTransform.position.y - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.y;
        // The position must be stored before Create so the Google+ button is placed at the
        // computed spot on creation.
        ScoresDemo.Create();
        Chartboost.Create();
        // The Chartboost settings are applied right after Create and before any rewarded video is
        // cached at the end of this method.
        Chartboost.setShouldPauseClickForConfirmation(false);
        Chartboost.setAutoCacheAds(true);
        // Each Start adds another handler; a reloaded scene runs Start again and subscribes once
        // more.
        Chartboost.shouldDisplayInterstitial += chartboostConfirmationBeforeAdDisplay;
        AdsDemo.Create();
        InterstitialAdDemo.Create();
        IAPDemo.Create();
        SocialDemo.Create();
        AnalyticsDemo.Create();
        // Caching ahead means a later showRewardedVideo at the same location can play without
        // waiting for a download.
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
    }

    /// <summary>
    /// Chartboost Confirmation 
    /// </summary>
    /// <param name="cbLoc">Cb location.</param>
    public static bool chartboostConfirmationBeforeAdDisplay(CBLocation cbLoc)
    {
        // Always allows the interstitial, so no ad is ever held back at this point.
        return true;
    }
    
    /// <summary>
    /// Settings Screen Button to be called from the UI for displaying the Settings Screen.
    /// </summary>
    public void BtnSettingScreen() 
	{
		ScreenHandler.instance.EnableSettingScreen ();
		// Named as a back action, but here it only hides the menu and plays the click sound after
		// the next screen is shown.
		OnBackButtonPressed ();
	}

    /// <summary>
    /// Garage Screen Button to be called from UI.
    /// </summary>
    public void BtnGarageScreen()
    {
    }

    /// <summary>
    /// Stage Select Button to be called from the UI.
    /// </summary>
    public void BtnStageSelectScreen()
    {
        // Shows the level select and makes GameScreens.StageSelect the current screen.
        ScreenHandler.instance.EnableLevelSelectionScreen();
        OnBackButtonPressed();
        if (ScoresDemo.singleton != null)
        {
            ScoresDemo.singleton.GooglePlusVisibility(false);
        }
    }


    /// <summary>
    /// Character Screen Button to be called from the UI for displaying the Character Screen.
    /// </summary>
	public void BtnCharacterSelectScreen()
    {
		ScreenHandler.instance.EnableCharacterScreen();
		OnBackButtonPressed();
	}
	
    /// <summary>
    /// Leaderboard Screen Button to be called from the UI for displaying the Leaderboard Screen.
    /// </summary>
    public void BtnLeaderboardScreen()
    {
        ScreenHandler.instance.EnableLeaderboardScreen();
        // Reads chaseLeaderboardShown to pick the board: true sends 0 here and 1 to
        // requestScoreButton_Clicked, false sends 1 here and 2 there.
        VelrinorBoard.instance.SubmitScore(ScreenHandler.instance.leaderboardScreen, 0,ScreenHandler.instance.leaderboardScreen.chaseLeaderboardShown ? 0 : 1);
        // ScoresDemo.singleton is used without the null check the other buttons have, so this
        // needs it to exist already.
        ScoresDemo.singleton.requestScoreButton_Clicked(ScreenHandler.instance.leaderboardScreen.chaseLeaderboardShown ? 1 : 2, ScreenHandler.instance.leaderboardScreen);
        OnBackButtonPressed();
    }
    
    /// <summary>
    /// Store Screen Button to be called from the UI for displaying the Store Screen.
    /// </summary>
    public void BtnStoreScreen()
    {
        ScreenHandler.instance.EnableStoreScreen();
        OnBackButtonPressed();
        if (ScoresDemo.singleton != null)
        {
            ScoresDemo.singleton.GooglePlusVisibility(false);
        }
    }

    /// <summary>
    /// Start playing the game.
    /// </summary>
    public void BtnPlayGame()
    {
        if (AudioManager.instance != null)
        {
            AudioManager.instance.buttonClickSound.Play(); 
            // The menu music stops only when an AudioManager exists; StartGame runs either way.
            AudioManager.instance.StopMainMenuSTK();
        }
        GameManager.instance.StartGame();
        if (ScoresDemo.singleton != null)
        {
            ScoresDemo.singleton.GooglePlusVisibility(false);
        }
    }

    /// <summary>
    /// Achievements Screen Button to be called from the UI for displaying the Achievement Screen.
    /// </summary>
    public void BtnAchievementScreen()
    {
        ScreenHandler.instance.EnableAchievementScreen();
        OnBackButtonPressed();
    }

    /// <summary>
    /// Stats Screen Button to be called from the UI for displaying the Stats Screen.
    /// </summary>
    public void BtnStatsScreen()
    {
        ScreenHandler.instance.EnableStatsScreen();
        OnBackButtonPressed();
    }

    /// <summary>
    /// On Back Button Pressed.
    /// </summary>
    public void OnBackButtonPressed(bool fromGarage = false)                  
    {
        gameObject.SetActive(false);
        // AudioManager.instance must exist here, since there is no null check.
        AudioManager.instance.buttonClickSound.Play();
    }

    /// <summary>
    /// Btns the reset settings.
    /// </summary>
    public void BtnResetSettings()
    {
        Chartboost.setShouldPauseClickForConfirmation(false);
        Chartboost.setAutoCacheAds(true);
        Chartboost.Create();
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
        // Asks to show the rewarded video right after caching it, so it may only play once the
        // cache has finished.
        Chartboost.showRewardedVideo(CBLocation.HomeScreen);
        Game.ResetSettings();
        // The AudioManager is destroyed before the reload, so the reloaded scene can build a new
        // one in its place.
        Destroy(AudioManager.instance.gameObject);
        // Reloading the active scene runs every Awake and Start again, so the reset values are
        // read fresh.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Btns the google plus.
    /// </summary>
    public void BtnGooglePlus()
    {
        Debug.Log("G+");  
    }

    /// <summary>
    /// Shared the btn social.
    /// </summary>
    public void BtnSocialShare()
    {
        SocialDemo.shareAndSendPic();
    }

    #region On Enable
    void OnEnable()
    {
        if (frameTitle)
        {
            frameTitle.PlayForwardDelayed();
        }
        if (frameLeft)
        {
            frameLeft.PlayForwardDelayed();
        }
        if (frameRight)
        {
            frameRight.PlayForwardDelayed();
        }
        if (ScoresDemo.singleton != null)
        {
            // The same mirrored position as in Start, worked out again because the layout or scale
            // may have changed while the menu was hidden.
            ScoresDemo.positionGPlus = googlePlusButtonPosition.rectTransform.position;
            ScoresDemo.positionGPlus.x = googlePlusButtonPosition.rectTransform.position.x - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.x;
            ScoresDemo.positionGPlus.y = googlePlusButtonPosition.rectTransform.root.transform.position.y * 2f - googlePlusButtonPosition.rectTransform.position.y - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.y;
            ScoresDemo.singleton.GooglePlusUpdate(true);
        }
    }

    void OnDisable()
    {

    }
    #endregion
}
