/*
 * Pause overlay. Enabling it hides the gameplay HUD, and disabling it re-enables the HUD through
 * ScreenHandler. Every button first calls OnBackButtonPressed, so the panel closes and the HUD
 * returns before resuming or reloading. Main menu and restart restore Time.timeScale from
 * Game.timeScaleInGame, and restart also sets the Restart state. The music toggle stores ±1 in
 * Game.musicMuted and slides the switch knob to match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class PauseScreen : MonoBehaviour
{

	public Text missionText;
	public Text timeValue;
	public Text moneyValue;
	public Slider healthSliderValue;
	public RectTransform musicBtn;
	private int musicBtnState = 1;

	void Start ()
	{
		missionText.text = "Paused";
	}

	void Update ()
	{
	
	}

	public void OnBackButtonPressed ()
	{
		this.gameObject.SetActive (false);
		AudioManager.instance.buttonClickSound.Play ();
	}

	public void BtnResumeGame ()
	{
		OnBackButtonPressed ();

		// The panel closes before the game resumes, so OnDisable has already restored the HUD.
		GameManager.instance.ResumeGame ();

	}

	public void BtnMainMenu ()
	{
		OnBackButtonPressed ();

		ScreenHandler.instance.EnableLoadingScreen ();
		// The time scale is restored because reloading the scene does not reset it.
		Time.timeScale = Game.timeScaleInGame;
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);

	}

	public void BtnRestartGame ()
	{
		OnBackButtonPressed ();

		ScreenHandler.instance.EnableLoadingScreen ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		Game.SetState (GameState.Restart);
		Time.timeScale = Game.timeScaleInGame;
	}

	void OnEnable ()
	{
		ScreenHandler.instance.gameplayScreen.SetActive (false);
		musicBtnState = Game.musicMuted;
		// The knob sits at x = +20 for state 1 and at x = −20 for −1.
		musicBtn.anchoredPosition = new Vector2 (20 * musicBtnState, 0f);

	}

	void OnDisable ()
	{
		ScreenHandler.instance.EnableGameplayHUDSceen ();

	}

	public	void ToggleMusicButton ()
	{
		// Expects the state to be 1 or −1. For example, 1 becomes −1 and moves the knob to −20;
		// only the muted value of 1 also mutes gameplay audio and plays the click.
		musicBtnState *= -1;
		musicBtn.anchoredPosition = new Vector2 (20 * musicBtnState, 0f);
		Game.musicMuted = musicBtnState;
		if (AudioManager.instance != null) {
			AudioManager.instance.MuteUnmuteAudio ();
			if (Game.musicMuted == 1) {
				AudioManager.instance.MuteGamePlay ();
				AudioManager.instance.buttonClickSound.Play();

			}
		}
		Game.SaveMusicStatus ();
	}
}
