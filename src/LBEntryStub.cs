/*
 * Fills one leaderboard row with rank, name and score, and shows a rank-change arrow whose sign
 * picks up or down.
 */
using UnityEngine;
using UnityEngine.UI;

public class LBEntryStub : MonoBehaviour
{
	public Text playerRank;
	public Text playerName;
	public Text playerScore;
	public Text upArrowRank;
	public Text downArrowRank;

	// Use this for initialization
	void Start ()
	{
	}

	public void UpdateValue (int pRank, string pName, float pScore)
	{
		playerRank.text = pRank.ToString ();
		playerName.text = pName;
		playerScore.text = pScore.ToString ();
		
	}

	public void UpdateString (string pRank, string pName, string pScore)
	{
		playerRank.text = pRank;
		playerName.text = pName;
		playerScore.text = pScore;
		
	}

	/// <summary>
	/// A positive value shows the up arrow with that number, and a negative value shows the down
	/// arrow with its magnitude, so -3 shows "3". Zero changes nothing, and neither arrow is ever
	/// hidden here, so ResetUpdateRanks must clear stale arrows first.
	/// </summary>
	public void UpdateRanks (int rank)
	{
		string uprank = string.Empty + rank;
		string downrank = string.Empty + rank * -1;
		

		

		bool showUpArrow = rank > 0;
		bool showDownArrow = rank < 0;
		
		if (showUpArrow) {
			upArrowRank.text = uprank;
			upArrowRank.transform.parent.gameObject.SetActive (showUpArrow);

		}
		if (showDownArrow) {
			downArrowRank.text = downrank;
			downArrowRank.transform.parent.gameObject.SetActive (showDownArrow);

		}
	}

	public void ResetUpdateRanks ()
	{
		upArrowRank.transform.parent.gameObject.SetActive (false);
		downArrowRank.transform.parent.gameObject.SetActive (false);
		
	}


}
