/*
 * Builds the end-of-run summary. Start reads the finished run from ScoreVelrinorManager and folds
 * its score, stars, dashes and shields into the persistent Game totals: lifetime, session and
 * per-day. It then fills the labels, saves, and rechecks achievements. The rewarded-video button
 * tries Chartboost first, then Unity Ads, and otherwise shows a no-ads panel. Both static
 * completion handlers reach this screen through ScreenHandler.instance.gameOverScreen and credit
 * cash through CallbackCashAdded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameoverScreen : MonoBehaviour
{

	public Text missionTypeLabel;
	public Text currentScoreLabel;
	public Text bestScoreLabel;
	public Text cashEarnedLabel;
	public Text userMessageLabel;
	public Text totalStarsLabel;
	
	public LeaderboardScreen lbScreen;
	public UITweenPosition thisTween;
	public UITweenPosition watchVideoAdsTween;
	public GameObject garageAlert;
	public GameObject bestScoreAlert;
	public UITweenPosition freeGiftPopup;

	public UITweenPosition noVideoAdsPanel;

	int cashEarned;
	public  GameObject btnNext;

	public UITweenScale scoreScaleAnim;

	void Start ()
	{

		// Cash earned starts at zero for each game-over screen; it only grows when a rewarded
		// video completes.
		cashEarned = 0;
		cashEarnedLabel.text = string.Format ("${0}", cashEarned);
		
		int score = ScoreVelrinorManager.instance.score;
		
		currentScoreLabel.text = string.Format ("{0}", score);
				
		// Stars collected in the run go straight into totalMoney, so the total label set below
		// shows the wallet after this run is added.
		Game.totalMoney += ScoreVelrinorManager.instance.stars;
		Game.maxCoinCollectedInGame = Mathf.Max (Game.maxCoinCollectedInGame, ScoreVelrinorManager.instance.stars);
		Game.lifeTimeCoinsCollected += ScoreVelrinorManager.instance.stars;
		Game.lifeTimeDash += ScoreVelrinorManager.instance.dashCount;
		Game.lifeTimeShield += ScoreVelrinorManager.instance.shieldsCount;
		
		totalStarsLabel.text = Game.totalMoney.ToString();
				
		missionTypeLabel.text = "Your Score";

		// The high score is raised before the comparison further down, so that comparison sees the
		// new maximum.
		Game.highScore = Mathf.Max (Game.highScore, score);

		Game.sessionTotalScore += score;
		Game.allTimeTotalScore += score;
		Game.sessionTotalGamesPlayed ++;
		Game.sessionBestScore = Mathf.Max (Game.sessionBestScore, score);

		// Counts whole days since the Unix epoch from the device clock; the int cast truncates the
		// partial day.
		System.DateTime epochStart = new System.DateTime (1970,1,1, 0,0,0, System.DateTimeKind.Utc);
		int currentDay = (int)((System.DateTime.Now - epochStart).TotalDays);

		// A run on the same day as the last stored one adds to the day totals; a run on a new day
		// starts the day totals from this run alone, with one game played.
		if (currentDay == Game.storedCurrentDay) {
			Game.dayTotalScore += score;
			Game.dayBestScore = Mathf.Max (Game.dayBestScore, score);
			Game.dayTotalGamesPlayed ++;
		} else {

			// reset 
			Game.dayTotalScore = score;
			Game.dayBestScore = score;
			Game.dayTotalGamesPlayed = 1;
		}

		Game.storedCurrentDay = currentDay;
		bestScoreLabel.text = string.Format ("{0}", Game.highScore);

		// Because highScore already equals the larger of the old best and this score, this is true
		// whenever the run ties or beats the old best. For example, an old best of 120 and a score
		// of 120 still shows the high-score alert and the "High Score" title.
		if (score >= Game.highScore) {
			if (bestScoreAlert != null) {
				bestScoreAlert.SetActive (true);
			}
			
			if(scoreScaleAnim)
				scoreScaleAnim.enabled=true;

			missionTypeLabel.text = "High Score";
		}

		updatePercentage (userMessageLabel);
		
		// Saves the updated totals before the achievement check runs.
		Game.SaveGameSettings ();

		if (ScoresDemo.r_achievementsInGame != null) {
			ScoresDemo.r_achievementsInGame=null;
		}
			// A fresh array sized to the achievement list gives every per-game flag a start value
			// of false before checkAndUnlockAcheivements fills it.
			ScoresDemo.r_achievementsInGame=new bool[GameVariables.achievements.Length];

		Game.checkAndUnlockAcheivements(false);

		
		// The achievement screen opens only when a gameplay achievement was unlocked and
		// ScreenHandler exists.
		if (!ScoresDemo.CheckGameplayAchievementUnlocked ()) {
			
			
		} else {

			if(ScreenHandler.instance)
				ScreenHandler.instance.EnableAchievementScreen ();

		}

	}


	void OnEnable ()
	{
		if (thisTween) {
			thisTween.PlayForwardDelayed ();
		}

	}

	/// <summary>
	/// Reads VelrinorBoard's dailyRank as "rank/total" and maps rank divided by total to a bracket
	/// message. For example, "12/400" gives 0.03, which is top 5%, and "300/400" gives 0.75, which
	/// is bottom 50%. With fewer than two parts the label stays empty.
	/// </summary>
	public static	void updatePercentage (Text textlabel)
	{
		textlabel.text = string.Empty;
		
		int rank = 1000;
		int totalPlayers = 1000;
		
		string[] splitText = VelrinorBoard.instance.dailyRank.Split ('/');

		if (splitText.Length >= 2) {
			rank = int.Parse (splitText [0]);
			totalPlayers = int.Parse (splitText [1]);

			float percentage = (rank * 1f / totalPlayers);
			

			if (percentage <= 0.05f) {
				textlabel.text = "You are in top 5% of the players.";
				
			} else if (percentage <= 0.1f) {
				textlabel.text = "You are in top 10% of the players.";
				
			} else if (percentage <= 0.2f) {
				textlabel.text = "You are in top 20% of the players.";
				
			} else if (percentage <= 0.5f) {
				textlabel.text = "You are in top 50% of the players.";
				
			} else {
				textlabel.text = "You are in bottom 50% of the players.";
			}
		}
	}

	public void BtnWatchVideoAds ()
	{
		AddMoreCashInInventory ();
		AudioManager.instance.buttonClickSound.Play ();
	}

	public void AddMoreCashInInventory ()
	{
		AudioManager.instance.buttonClickSound.Play ();

		// Chartboost is preferred; Unity Ads is tried only when Chartboost has no rewarded video.
		// If neither is ready, the no-ads panel is shown if it is assigned.
		if (ChartboostSDK.Chartboost.hasRewardedVideo (ChartboostSDK.CBLocation.HomeScreen)) {
				// The completion handler is attached before the video is shown so the reward
				// reaches it.
				ChartboostSDK.Chartboost.didCompleteRewardedVideo += HandledidCompleteRewardedVideo;
				ChartboostSDK.Chartboost.showRewardedVideo (ChartboostSDK.CBLocation.HomeScreen);
		}else if (VelrinorUnityAds.isReady (VelrinorUnityAds.ZoneRewardString)) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			VelrinorUnityAds.ShowAds (VelrinorUnityAds.ZoneRewardString , options);
			
		} else if (noVideoAdsPanel) {
			noVideoAdsPanel.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Static, so it finds the screen through ScreenHandler. After crediting, it detaches itself
	/// from the Chartboost event.
	/// </summary>
	public static void HandledidCompleteRewardedVideo (ChartboostSDK.CBLocation location, int reward)
	{
		if (ScreenHandler.instance != null)
			ScreenHandler.instance.gameOverScreen.CallbackCashAdded ();
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
	}

	public static void HandleShowResult (ShowResult result)
	{
		// Only a finished ad grants cash; a skipped or failed ad is just logged.
		switch (result) {
		case ShowResult.Finished:
			if (ScreenHandler.instance != null)
				ScreenHandler.instance.gameOverScreen.CallbackCashAdded ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	private void CallbackCashAdded ()
	{
		// Each completed ad adds 20 to the vault and to the cash earned label below.
		Game.AddMoneyToVault (20);
		Game.SaveGameSettings ();
		// Playing the watch-video tween in reverse slides that offer back out after the reward.
		if (watchVideoAdsTween) {
			watchVideoAdsTween.PlayReverse ();
		}
		StartCoroutine (RefreshCashLabel ());


	}




	/// <summary>
	/// Waits one frame, then adds 20 to this screen's run-local cash count and re-reads
	/// Game.totalMoney for the total label.
	/// </summary>
	private IEnumerator RefreshCashLabel ()
	{
		yield return null;

		cashEarned += 20;
		cashEarnedLabel.text = string.Format ("${0}", cashEarned);
		
		refreshCoinLabel ();

	}

	public void refreshCoinLabel ()
	{
		totalStarsLabel.text = Game.totalMoney.ToString ();
	}

	public void ButtonRestart ()
	{
		// The loading screen is shown before the reload. The state is set to Restart and music is
		// stopped in the same frame, and then unused assets are released.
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

	public void BtnShareGame ()
	{
		Debug.Log ("BTn Share game endless game");
		SocialDemo.shareGameText();
	}

	public void BtnLeaderboardScreen ()
	{
	}

	public void BtnStoreScreen ()
	{
		ScreenHandler.instance.EnableStoreScreen ();
	}

	/// <summary>
	/// The popup object is activated first so its tween can play forward.
	/// </summary>
	internal void DisplayFreeGiftPopup ()
	{
		freeGiftPopup.gameObject.SetActive (true);
		freeGiftPopup.PlayForward ();
	}
	
	internal void CloseFreeGiftPopup ()
	{
		freeGiftPopup.PlayReverse ();
	}

	public void PlayGameoverSound ()
	{
	}
}
