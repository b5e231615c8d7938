/*
 * Fills the stats screen's text fields from Game counters every time it is enabled, then plays its
 * frame tween forward.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsScreenScripts : MonoBehaviour {

	//UI Text Component for updating the stats data
	public Text totalGamesPlayed;
	public Text totalCoinsCollected;
	public Text totalShieldsCollected;
	public Text totalDashCollected;
	public Text allTimeAvgScore;
	public Text characterUnlocked;
	public Text todayAvgScore;
	public Text sessionAvgScore;
	public Text todaybestScore;
	public Text sessionbestScore;
    public UITweenPosition frame;

	public void Start () 
	{

	}


	public void OnEnable()
	{
		totalGamesPlayed.text = Game.gamesPlayed.ToString();
		totalCoinsCollected.text =  Game.lifeTimeCoinsCollected.ToString();
		totalShieldsCollected.text = Game.maxCoinCollectedInGame.ToString();
		// Counts completed achievements, so [true, false, true] shows "2/3"; when the array is
		// null the label keeps its old text.
		if(ScoresDemo.achievementsCompleted!= null)
		{
			int completed = 0;
			for (int i = 0; i < ScoresDemo.achievementsCompleted.Length ; i++) {
				if(ScoresDemo.achievementsCompleted[i])
				{
					completed++;
				}
			}
			totalDashCollected.text = string.Empty+completed+"/"+ScoresDemo.achievementsCompleted.Length;
		}
		// Each average shows 0 when its game count is zero, which avoids dividing by zero.
		allTimeAvgScore.text = (Game.gamesPlayed > 0 ? Game.allTimeTotalScore / Game.gamesPlayed : 0).ToString();
		characterUnlocked.text = Game.totalCharactersUnlocked.ToString();
		todayAvgScore.text = (Game.dayTotalGamesPlayed > 0 ? Game.dayTotalScore / Game.dayTotalGamesPlayed : 0).ToString();
		sessionAvgScore.text = (Game.sessionTotalGamesPlayed > 0 ? Game.sessionTotalScore/Game.sessionTotalGamesPlayed : 0).ToString();
		todaybestScore.text = Game.dayBestScore.ToString();
		sessionbestScore.text = Game.sessionBestScore.ToString();
        frame.PlayForward();
    }
}
