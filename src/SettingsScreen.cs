/*
 * Runs the settings screen: four switches whose knob sits at x = 20 or -20 as a state flips
 * between 1 and -1, plus outside links and a back action to the menu. Only the music state is read
 * from and saved to game data. OnEnable replays the frame tween and, when ScoresDemo exists,
 * recomputes ScoresDemo.positionGPlus from googlePlusButtonPosition.
 */
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

//This Class toggle settings buttons and Accelerometer sensitivity.
public class SettingsScreen : MonoBehaviour
{
	#region Public Variables
	public static SettingsScreen instance;
	public RectTransform musicBtn;
	public RectTransform AccBtn;
	public RectTransform invertControlBtn;
	public RectTransform qualityBtn;
    public Image googlePlusButtonPosition;
    public UITweenPosition frame;
    #endregion
	
	#region Private Variables
	/// <summary>
	/// States are 1 or -1; each toggle multiplies by -1 and places the knob at 20 times the state,
	/// so 1 gives x = 20 and -1 gives x = -20.
	/// </summary>
	private int musicBtnState = 1;
	private int accBtnState = 1;
	private int invertBtnState = 1;
	private int qualityBtnState = 1;
	#endregion

    #region Private Functions
    void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		//set the button after load from the saved state
        musicBtnState = Game.musicMuted;
		musicBtn.anchoredPosition = new Vector2(20*musicBtnState,0);
		AccBtn.anchoredPosition = new Vector2(20*accBtnState,0);
		invertControlBtn.anchoredPosition = new Vector2(20*invertBtnState,0);
		qualityBtn.anchoredPosition = new Vector2(20*qualityBtnState,0);
	}

    void OnEnable()
    {
        if (frame)
        {
            frame.PlayForwardDelayed();
        }
        if (ScoresDemo.singleton != null)
        {
            // Moves left by 32 units times the root scale and mirrors y about the root's y (2 *
            // rootY - y); with the root at y = 400, scale 1 and the button at y = 700, the stored
            // y is 800 - 700 - 32 = 68.
            ScoresDemo.positionGPlus = googlePlusButtonPosition.rectTransform.position;
            ScoresDemo.positionGPlus.x = googlePlusButtonPosition.rectTransform.position.x - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.x;
            ScoresDemo.positionGPlus.y = googlePlusButtonPosition.rectTransform.root.transform.position.y * 2f - googlePlusButtonPosition.rectTransform.position.y - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.y;
            ScoresDemo.singleton.GooglePlusUpdate(true);
        }
    }
	
	public void OnBackButtonPressed()
	{
        // EnableMainMenuScreen copies currentScreen into lastScreen, and opening settings left
        // currentScreen unchanged, so lastScreen becomes the screen settings was opened from.
        ScreenHandler.instance.EnableMainMenuScreen();
        gameObject.SetActive(false);
		AudioManager.instance.buttonClickSound.Play();
	}

    public void BtnDisableSettingsScreen()
    {
        // Only plays the frame backwards; the screen is not deactivated here.
        frame.PlayReverse();
    }


    public void BtnShareGame()
    {
        SocialDemo.shareGameText();
    }
    #endregion

    #region ButtonToggle Functions
    /// <summary>
    /// To disable and Enable the Tilt.
    /// </summary>
    public void ToggleAccelerometerButton()
	{
		accBtnState *= -1;
		AccBtn.anchoredPosition = new Vector2(20*accBtnState,0);
		AudioManager.instance.buttonClickSound.Play();
	}
	

    /// <summary>
    /// To enable and disable the sound and record its state
    /// </summary>
	public void ToggleMusicButton()
	{
		// The new state goes into Game.musicMuted before MuteUnmuteAudio and SaveMusicStatus run,
		// so both are called with the updated value already in place.
		musicBtnState *= -1;
		musicBtn.anchoredPosition = new Vector2(20*musicBtnState,0);
		Game.musicMuted = musicBtnState;
		AudioManager.instance.MuteUnmuteAudio();
		AudioManager.instance.buttonClickSound.Play();
        Game.SaveMusicStatus();
	}

	/// <summary>
	/// To enable and disable the invert controls from up-down to down-up
	/// </summary>
	public void ToggleInvertSettingButton()
	{
		invertBtnState *= -1;
		invertControlBtn.anchoredPosition = new Vector2(20*invertBtnState,0);
		AudioManager.instance.buttonClickSound.Play();
	}
	/// <summary>
	/// To enable and disable the quality settings
	/// </summary>
	public void ToggleQualitySettingButton()
	{
		qualityBtnState *= -1;
		qualityBtn.anchoredPosition = new Vector2(20*qualityBtnState,0);
		AudioManager.instance.buttonClickSound.Play();
	}

    #endregion

    #region Static Functions
    public void BtnFacebook()
	{
		AudioManager.instance.buttonClickSound.Play();
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}

	public void BtnTwitter()
	{
		AudioManager.instance.buttonClickSound.Play();
		Application.OpenURL("https://twitter.com/examplestudio");
	}

	public void BtnRateGame()
	{
		
        RateGameHotfoot.RateNowStatic();
    }

	public void BtnMoreGames()
	{
		AudioManager.instance.buttonClickSound.Play();
		Application.OpenURL("https://play.google.com/store/search?q=pub:EXAMPLESTUDIO");
	}
	
    void OnDestroy()
    {
        instance = null;
    }

    #endregion

    public void OnDisable () 
	{
		
	}
}
