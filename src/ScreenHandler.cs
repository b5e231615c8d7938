/*
 * Holds references to the scene's screens and switches between them. Awake publishes this
 * component through the static instance field and loads saved settings, and OnDestroy clears the
 * field so no one keeps using a destroyed handler. Some Enable methods copy Game.currentScreen
 * into Game.lastScreen before setting a new currentScreen, while others only activate an object.
 * Update turns each Escape press into one back action, chosen by checking open screens in a fixed
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

//This class handle all the screens UI
public class ScreenHandler : MonoBehaviour
{

	#region Public Variables
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; other screens reach the handler through it.
	/// </summary>
	public static ScreenHandler instance;
    public MenuScreenScript mainMenuScreen;
    public CharacterSelectScreen characterScreen;
    public GameObject loadingScreen;
    public GameObject gameplayScreen;
    public PauseScreen pauseScreen;
    public GameoverScreen gameOverScreen;
    public LeaderboardScreen leaderboardScreen;
    public SettingsScreen settingsScreen;
    public StoreScreenScript storeScreen;
    public GameQuitScreen quitGameScreen;
    public GameObject reviewGameScreen;
    public AchievementScreen achievementScreen;
    public ShareScreen shareGameScreen;
    public StatsScreenScripts statsScreen;
    public GameObject achievementForWindowsAndEditor;
    public LevelSelectionScript levelSelectionScreen;
    public Text userMessageLabel;
	#endregion



	#region Screen Handling
    void Awake()
    {
		instance = this;
		// Settings load in Awake, so they are in place before this component's Start reads
		// Game.currentScreen.
		Game.LoadGameSettings ();
        // Once the login function has been called, the loading screen is hidden at once; otherwise
        // it stays as the scene left it.
        if (ScoresDemo.loginFunctionCalled)
        {
            loadingScreen.SetActive(false);
        }
    }

	void Start()
	{
		// After a reload with StageSelect as the current screen, the level select shows instead of
		// the menu and back goes to the menu.
		if(Game.currentScreen == GameScreens.StageSelect)
		{
            mainMenuScreen.gameObject.SetActive(false);
            levelSelectionScreen.gameObject.SetActive(true);

            // Back from the level select then goes to the menu, not to whatever screen was last
            // before the reload.
            Game.lastScreen = GameScreens.Menu;
		}
		// AudioManager may be absent, so the audio calls are skipped when it is null.
		if( AudioManager.instance != null)
		{
			AudioManager.instance.UnmuteMuteGamePlay();
            if (ScoresDemo.loginFunctionCalled)
            {
                AudioManager.instance.PlayMainMenuSTK();
            }
		}
	}

    void Update()
    {
        // Checks run top to bottom and only the first match acts per press: overlays such as
        // review and share close before the screen beneath them, and within a screen an open popup
        // closes before the screen itself.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (reviewGameScreen.activeSelf) {
                reviewGameScreen.SetActive (false);
            } else if (shareGameScreen.gameObject.activeSelf) {
                shareGameScreen.gameObject.SetActive (false);
            } else if (gameplayScreen.activeSelf && !gameOverScreen.gameObject.activeSelf) {
                GameManager.instance.PauseGame ();
            } else if (pauseScreen.gameObject.activeSelf) {
                pauseScreen.BtnResumeGame ();
            } else if (characterScreen.gameObject.activeSelf) {
                if (characterScreen.popupScreen.gameObject.activeSelf) {
                    characterScreen.popupScreen.gameObject.SetActive (false);
                } else {
                    characterScreen.OnBackButtonPressed ();
                }
            } else if (settingsScreen.gameObject.activeSelf) {
                SettingsScreen.instance.OnBackButtonPressed ();
            } else if (achievementScreen.gameObject.activeSelf) {
                achievementScreen.OnBackButtonPressed ();
            } else if (achievementForWindowsAndEditor.activeSelf) {
                achievementForWindowsAndEditor.GetComponent<AchievementScreen> ().OnBackButtonPressed ();
            } else if (statsScreen.gameObject.activeSelf) {
                // Plays the frame tween backwards instead of deactivating the stats screen
                // directly.
                statsScreen.frame.PlayReverse ();
            } else if (storeScreen.gameObject.activeSelf) {
                if (storeScreen.noVideoAdsPopUp.activeSelf) {
                    storeScreen.noVideoAdsPopUp.SetActive (false);
                } else {
                    StoreScreenScript.instance.OnBackButtonPressed ();
                }
            } else if (leaderboardScreen.gameObject.activeSelf) {
                if (leaderboardScreen.editScreen.gameObject.activeSelf) {
                    leaderboardScreen.editScreen.gameObject.SetActive (false);

                } else {
                    leaderboardScreen.OnBackButtonPressed ();
                }
            } else if (gameOverScreen.gameObject.activeSelf) {
                if (gameOverScreen.freeGiftPopup.gameObject.activeSelf) {
                    gameOverScreen.freeGiftPopup.PlayReverse ();
                } else if (gameOverScreen.noVideoAdsPanel.gameObject.activeSelf) {
                    gameOverScreen.noVideoAdsPanel.PlayReverse ();
                } else {
                    // With no panel open, Escape on game over restarts.
                    gameOverScreen.ButtonRestart ();
                }
            } else if (mainMenuScreen.gameObject.activeSelf) {
                if (quitGameScreen.gameObject.activeSelf) {
                    quitGameScreen.gameObject.SetActive (false); 
                } else {
                    if (reviewGameScreen.activeSelf) {
                        reviewGameScreen.SetActive (false);
                    } else {
                        quitGameScreen.gameObject.SetActive (true);
                    }
                }
            }
        }
    }
	

    /// <summary>
    /// Copying currentScreen before changing it leaves lastScreen holding the screen being left;
    /// for example, coming from the store gives lastScreen = Store and currentScreen = Menu.
    /// </summary>
    internal void EnableMainMenuScreen()
    {
        Game.lastScreen = Game.currentScreen;
        mainMenuScreen.gameObject.SetActive(true);
        Game.currentScreen = GameScreens.Menu;
    }

    internal void EnableGameplayHUDSceen()
    {
        gameplayScreen.SetActive(true);
    }

    internal void EnablePauseSceen()
    {
         pauseScreen.gameObject.SetActive(true);
    }

    internal void EnableGameoverSceen()
    {
        gameOverScreen.gameObject.SetActive(true);
    }

    internal void EnableLevelSelectionScreen()
    {
        Game.lastScreen = Game.currentScreen;
        levelSelectionScreen.gameObject.SetActive(true);
        Game.currentScreen = GameScreens.StageSelect;
    }
	
    internal void EnableCharacterScreen()
    {
        Game.lastScreen = Game.currentScreen;
        characterScreen.gameObject.SetActive(true);
        Game.currentScreen = GameScreens.CharacterSelect;
    }

    /// <summary>
    /// Null-checked, unlike the other screen references.
    /// </summary>
    internal void EnableLoadingScreen()
    {
        if (loadingScreen != null)
        {
            loadingScreen.SetActive(true);
        }
    }

    /// <summary>
    /// Like several other Enable methods here, this leaves currentScreen and lastScreen unchanged.
    /// </summary>
    internal void EnableSettingScreen()
    {
        settingsScreen.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hands the display to ScoresDemo rather than activating leaderboardScreen; the LogOut
    /// variants below activate local screens directly.
    /// </summary>
    internal void EnableLeaderboardScreen()
    {
        ScoresDemo.singleton.ShowLeaderboardsButton_Clicked();
    }

    internal void EnableStoreScreen()
    {
        Game.lastScreen = Game.currentScreen;
        storeScreen.gameObject.SetActive(true);
        Game.currentScreen = GameScreens.Store;
    }
    
    internal void EnableAchievementScreen()
    {
        achievementScreen.gameObject.SetActive(true);
    }

    public void enableAchievementUI()
    {
        ScoresDemo.singleton.ShowAchievementsButton_Clicked();
    }

    public void enableLeaderUIForGoogleLogOut()
    {
        leaderboardScreen.gameObject.SetActive(true);
    }

    public void enableAchievementUIForGoogleLogOut()
    {
        achievementForWindowsAndEditor.SetActive(true);
    }

    internal void EnableStatsScreen()
    {
        statsScreen.gameObject.SetActive(true);
    }

    internal void EnableGameQuitSceen()
    {
        quitGameScreen.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        instance = null;
    }
    #endregion
}
