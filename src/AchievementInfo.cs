/*
 * Holds one achievement's name, description, separate Android and iOS IDs and its coin reward
 * (10000 by default), all set through the constructor.
 */
using UnityEngine;
public class AchievementInfo{
	public string description = string.Empty;
	public string name = string.Empty;
	public string id_Android = string.Empty,id_iOS = string.Empty;
	public int moneyToClaim = 10000;
	public AchievementInfo (string mName, string mDesc, string mGoogleID = "", string mGameCenterID = "", int mMoney = 10000)
    {
		name = mName;
		description = mDesc;
		id_Android = mGoogleID;
		id_iOS = mGameCenterID;
		moneyToClaim = mMoney;
		
	}
}
