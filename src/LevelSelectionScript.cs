/*
 * Stage selection over three missions, indexed 0 to 2. The left and right buttons step the index
 * and slide the board holder by 850 units, hiding whichever arrow reaches an end. Awake registers
 * the static instance and hides the main menu, so ScreenHandler must already exist. Play loads the
 * "Gameplay" scene, and store and back return to other screens through ScreenHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
	public static LevelSelectionScript instance;
	
	public int currentMission;
	
	public  Button rightBtn,leftBtn;
	
	public Transform areaBoardHolder;

	/// <summary>
	/// Starts at zero rather than at the holder's initial position, so the first step places the
	/// holder at x = −850 or 850 wherever it began.
	/// </summary>
	private Vector3 target;

	[Header("Color Schemes")]
	public Color lockedLevelColor;
	public Color currentLevelColor;
	public Color unlockedLevelColor;
	
	void Awake ()
	{
		instance = this;
		ScreenHandler.instance.mainMenuScreen.gameObject.SetActive(false);
	}
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Buttons click.
	/// </summary>

	public void BtnSettingScreen ()
	{

	}

	public void BtnGarageScreen ()
	{

		// Only hides this screen; no other screen is enabled here.
		this.gameObject.SetActive (false);

		AudioManager.instance.buttonClickSound.Play ();
	}

	public void BtnLeaderboardScreen ()
	{
		Debug.Log ("leader board");

		AudioManager.instance.buttonClickSound.Play ();

	}
	
	public void BtnPlayGame ()
	{

		ScreenHandler.instance.EnableLoadingScreen ();
		
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Gameplay");
		
		AudioManager.instance.buttonClickSound.Play ();

		Resources.UnloadUnusedAssets ();

	}

	public void BtnStoreScreen ()
	{
		ScreenHandler.instance.EnableStoreScreen();
		this.gameObject.SetActive (false);
		AudioManager.instance.buttonClickSound.Play ();

	}
	
	public void OnBackButtonPressed ()
	{
		
		
		
		// Main menu is re-enabled only when stage select is the current screen; the assignment that
		// follows leaves the last screen unchanged.
		if (Game.currentScreen == GameScreens.StageSelect) {
			
			ScreenHandler.instance.EnableMainMenuScreen ();
			Game.lastScreen = GameScreens.StageSelect;
			
		}
		
		
		this.gameObject.SetActive (false);
		AudioManager.instance.buttonClickSound.Play ();
	}
	
	public void RightBtn ()
	{

		
		// For example, going from mission 1 to mission 2 moves the target from −850 to −1700 and
		// hides the right button.
		if (currentMission < 2) {
			
			currentMission++;
			
			leftBtn.gameObject.SetActive (true);
			MoveBoards (-850f);
			
			if (currentMission == 2) {
				
				rightBtn.gameObject.SetActive (false);
			}
			
			AudioManager.instance.buttonClickSound.Play ();
		}
	}
	
	public void LeftBtn ()
	{
		
		// Mirrors RightBtn: stepping down to mission 0 hides the left button, and each step moves
		// the boards back by 850.
		if (currentMission > 0) {
			
			currentMission--;
			rightBtn.gameObject.SetActive (true);
			MoveBoards (850f);
			
			if (currentMission == 0) {
				
				leftBtn.gameObject.SetActive (false);
			}
			AudioManager.instance.buttonClickSound.Play ();
		}
	}
	
	private void MoveBoards (float mOffSet)
	{
		// The board holder moves in x to the stored target.
		target.x += mOffSet;
		// The y and z of the holder are kept; only x is taken from the target.
		areaBoardHolder.localPosition = new Vector3 (target.x, areaBoardHolder.localPosition.y, areaBoardHolder.localPosition.z);
	}
	
	void OnDestroy ()
	{
		instance = null;
	}
}
