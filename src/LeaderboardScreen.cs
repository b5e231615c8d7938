/*
 * Leaderboard panel used in two modes, chosen by MAIN_MENU_SCREEN. After a game, it shows the
 * multiplied score, money and stars and counts an endless play. From the main menu, it loads the
 * chase board. The social and global tabs swap which entry list's parent is active. The arrows
 * page scores through VelrinorBoard, using board index 0 for chase and 1 for pursuit. OnEnable
 * also places the Google Plus button position for ScoresDemo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LeaderboardScreen : MonoBehaviour
{
	
	private int startIndex;
	private int endIndex;
	
	public LBEntryStub[] socialEntries;
	
	public LBEntryStub[] globalEntries;
	
	public GameObject socialBtnIndicator;
	public GameObject globalBtnIndicator;
	

	
	public Text rankText;
	public Text levelTimeText;
	public Text cashEarnedText;
	public Text dropsMadeText;
	public Text totalStarsText;
	
	public bool MAIN_MENU_SCREEN;
	public bool chaseLeaderboardShown=true;
	
	public LBEditScreen editScreen;
	public GameoverScreen scoreScreen;
	public UITweenPosition frame;
	
	public Image googlePlusButtonPosition;

	void Awake ()
	{
	}

	void Start ()
	{
		if (!MAIN_MENU_SCREEN) {
		
			int score = ScoreVelrinorManager.instance.score;
			// The multiplier is kept to hundredths by the int cast. For example, 1.25 becomes 125,
			// and a score of 40 gives 40 × 125 / 100 = 50.
			int multiplier = (int)(ScoreVelrinorManager.instance.multiplierValue * 100f);
			int scoreMultiplied = Mathf.RoundToInt (( score * multiplier ) / 100f);

			cashEarnedText.text = string.Format ("{0} $", Game.totalMoney);
			levelTimeText.text = scoreMultiplied.ToString ();
			
			totalStarsText.text = Game.totalStars.ToString();

			Game.achEndlessPlaysCount++;
			Game.SaveGameSettings ();
			
		} else {

			//standard leaderboard 
			chaseLeaderboardShown = true;
			LoadEndlessChaseLeaderboard ();
		}
		
		// Runs in both modes; the main-menu branch does not set this label above.
		if (cashEarnedText) {
			cashEarnedText.text = string.Format ("{0} $", Game.totalMoney);
			
		}

		InitList ();
	}
	
	internal void UpdateRankText (string mRank)
	{
		
		rankText.text = mRank;
	}
	
	private void InitList ()
	{
		// Activating the first global entry's parent shows the whole global list, which assumes
		// all entries share that parent and the array is not empty.
		globalEntries [0].transform.parent.gameObject.SetActive (true);
		HighlightGlobalBtnIndicator ();
	}
	
	private void RefreshList ()
	{
	}

	public void DownArrow ()
	{
		
		
		
		if (chaseLeaderboardShown) {
			
			// Board 0 is chase and board 1 is pursuit; true requests the next page down, and
			// UpArrow passes false.
			VelrinorBoard.instance.fetchNextScore (this, 0, true);
		} else {
			
			VelrinorBoard.instance.fetchNextScore (this, 1, true);
		}

	}

	public void UpArrow ()
	{
		
		
		if (chaseLeaderboardShown) {
			
			VelrinorBoard.instance.fetchNextScore (this, 0, false);
		} else {
			VelrinorBoard.instance.fetchNextScore (this, 1, false);
		}

	}

	public void OnBackButtonPressed ()
	{		
		// The main menu is re-enabled only outside the GameOver state; the panel hides itself in
		// every case.
		if (Game.gameState != GameState.GameOver) {
			
			
			
			
			ScreenHandler.instance.EnableMainMenuScreen ();
			
			
		}
		


		this.gameObject.SetActive (false);

	}
	
	public void OnMoreButtonPressed ()
	{
		ScoresDemo.singleton.ShowLeaderboardsButton_Clicked ();
	}
	
	public void ButtonSocialClicked ()
	{
		socialEntries [0].transform.parent.gameObject.SetActive (true);
		globalEntries [0].transform.parent.gameObject.SetActive (false);

		HighlightSocialBtnIndicator ();
	}

	public void BtnGlobalClicked ()
	{
		socialEntries [0].transform.parent.gameObject.SetActive (false);
		globalEntries [0].transform.parent.gameObject.SetActive (true);
		
		HighlightGlobalBtnIndicator ();
		
	}

	private void HighlightSocialBtnIndicator ()
	{
		socialBtnIndicator.SetActive (true);
		globalBtnIndicator.SetActive (false);
	}

	private void HighlightGlobalBtnIndicator ()
	{
		socialBtnIndicator.SetActive (false);
		globalBtnIndicator.SetActive (true);
	}
	
	public void ButtonRestart ()
	{
		ScreenHandler.instance.EnableLoadingScreen ();
		
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		
		Game.SetState (GameState.Restart);
		
		if(AudioManager.instance != null)
		{
			AudioManager.instance.buttonClickSound.Play ();
			AudioManager.instance.StopGameplaySTK();
		}
		
		Resources.UnloadUnusedAssets ();
	}
	
	public void ButtonQuit ()
	{
		
		
		ScreenHandler.instance.EnableGameQuitSceen ();


	}
	
	public void ButtonMainMenu ()
	{
		ScreenHandler.instance.EnableLoadingScreen ();
		
		// Reloads the active scene like ButtonRestart, but leaves the game state unchanged and
		// does not unload assets.
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		
		if(AudioManager.instance != null)
		{
			AudioManager.instance.buttonClickSound.Play ();
			AudioManager.instance.StopGameplaySTK();
		}
	}


	public void ToggleChasePursuitLeaderboard ()
	{

		// Flips between the chase board and the pursuit board and loads the one now selected.
		chaseLeaderboardShown = !chaseLeaderboardShown;
		
		if (chaseLeaderboardShown) {
			 
			LoadEndlessChaseLeaderboard ();
		} else {
			
			LoadEndlessPursuitLeaderboard ();
		}
	}

	public void LoadEndlessChaseLeaderboard ()
	{
		// Submits 0 to VelrinorBoard board 0 and then requests ScoresDemo board 1; pursuit pairs
		// board 1 with board 2.
		VelrinorBoard.instance.SubmitScore (this, 0f, 0);
		
		ScoresDemo.singleton.requestScoreButton_Clicked (1, this);

		
	}

	public void LoadEndlessPursuitLeaderboard ()
	{
		VelrinorBoard.instance.SubmitScore (this, 0f, 1);
		
		ScoresDemo.singleton.requestScoreButton_Clicked (2, this);

	}

	public void BtnEditNameLeaderboard ()
	{
		// Pre-fills the edit form with the stored name and email before showing it.
		editScreen.nameInput.text = VelrinorBoard.PlayerName;
		editScreen.emailInput.text = VelrinorBoard.EmailId;
		editScreen.gameObject.SetActive (true);
		
	}

	public void OnEnable ()
	{
		
		if (frame && frame.gameObject.activeSelf) {
			frame.PlayForwardDelayed ();
		}
		
		if (ScoresDemo.singleton != null && googlePlusButtonPosition != null) {

			ScoresDemo.positionGPlus = googlePlusButtonPosition.rectTransform.position;
			// Shifts x left by 32 units scaled by the root's x scale.
			ScoresDemo.positionGPlus.x = googlePlusButtonPosition.rectTransform.position.x - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.x;
			// Reflects the button's y about the root's y and lowers it by 32 scaled units. For
			// example, a root y of 540, a button y of 900 and a scale of 1 give 1080 − 900 − 32 =
			// 148.
			ScoresDemo.positionGPlus.y = googlePlusButtonPosition.rectTransform.root.transform.position.y * 2 - googlePlusButtonPosition.rectTransform.position.y - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.y;

			
			ScoresDemo.singleton.GooglePlusUpdate (true);
			
		}
		
	}

	public void OnDisable ()
	{
	}

	public void ResetUpdateRanksGlobal ()
	{
		// Clears the arrows on global rows only; social rows keep theirs.
		for(int i=0; i < globalEntries.Length; ++i)
		{
			globalEntries[i].ResetUpdateRanks ();
		}
	}
	
	public void BtnShareGame ()
	{
		if(MAIN_MENU_SCREEN)
		{
			Debug.Log ("BTn Share game main meu");
			SocialDemo.shareGameText();
		}else{
			Debug.Log ("BTn Share game endless game");
			SocialDemo.shareGameText();
		}
	}
	
}
