/*
 * Drives the in-game HUD as a static singleton that is set in Awake and cleared in OnDestroy.
 * Start fills the star and score labels from ScoreVelrinorManager, and the internal update methods
 * refresh them later. While the HUD is enabled, ads are hidden through AdsDemo; disabling it shows
 * them again. The buttons restart, pause or reload gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HudScreen : MonoBehaviour {
	public static HudScreen instance;
	
	public Text scoreLabel;
	public Text resumeTimeLabel;
	public Text checkpointLabel;
	public Text gameStarsLabel;
	public Text copCountLabel;
	
	public TextMesh scoreTextMesh;
	
	public GameObject hudRivet;
	public GameObject controlRivet;
	
	public GameObject stubIntelMessage;
	public Color[] counterColors;
	
	private float maxSpeed = 100.0f;
	
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
		// Assumes ScoreVelrinorManager.instance already exists when this Start runs; otherwise
		// this throws.
		gameStarsLabel.text = ScoreVelrinorManager.instance.stars.ToString();
		scoreLabel.text = ScoreVelrinorManager.instance.score.ToString();
		scoreTextMesh.text = ScoreVelrinorManager.instance.score.ToString();
	}
	
	public void OnBackButtonPressed()
	{
		this.gameObject.SetActive(false);
	}
	
	public void ButtonRestart()
	{
		ScreenHandler.instance.EnableLoadingScreen();
		// Reloads whichever scene is active, in single mode, so the current scene is replaced.
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, UnityEngine.SceneManagement.LoadSceneMode.Single);
		AudioManager.instance.buttonClickSound.Play ();
	}
	
	public void ButtonPauseGame()
	{
		GameManager.instance.PauseGame();
		AudioManager.instance.buttonClickSound.Play ();
	}
	
	public void ButtonRestart11()
	{
		// Unlike ButtonRestart, this loads the scene named "Gameplay" rather than the active one.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Gameplay", UnityEngine.SceneManagement.LoadSceneMode.Single);
		AudioManager.instance.buttonClickSound.Play ();
	}
	
	
	/// <summary>
	/// Writes the given value into the score label only; scoreTextMesh is not updated here.
	/// </summary>
	internal void UpdateCashLabel(int mCash)
	{
		scoreLabel.text = mCash.ToString();
	}
	
	internal void UpdateTotalStarsLabel(int stars)
	{
			gameStarsLabel.text = stars.ToString();
	}
	
	void OnEnable()
	{
		// Ads are turned off while the HUD is visible and turned back on in OnDisable.
		AdsDemo.visibilityChangeAd(false);
	}
	
	void OnDisable()
	{
		AdsDemo.visibilityChangeAd(true);
	}
	
	internal void DisableDropMadeText()
	{
	}
	
	void OnDestroy()
	{
		instance=null;
	}

	internal void ActivateBestScoreEffect ()
	{
		controlRivet.SetActive(true);
	}
	
	public void SetScalePressed(Transform btnTransform)
	{
		// Pressed buttons shrink to 80% of unit scale. SetScaleUnpressed restores exactly one, so
		// this assumes a button's resting scale is one.
		btnTransform.localScale = Vector3.one * 0.8f;
	}
	
	public void SetScaleUnpressed(Transform btnTransform)
	{
		btnTransform.localScale = Vector3.one;
	}
}
