/*
 * Turns parsed JSONObject responses into plain fields: a top-level response with device id,
 * profile, scores, data and ranked players, plus score and player records. Each constructor reads
 * only the fields that are present, so missing ones stay null or zero. Any exception stops parsing
 * silently, and fields read before it keep their values.
 */
using System;
using System.Collections.Generic;

public class responseDataClass  
{
	public string deviceid;
	public UserprofileDataClass userprofile;
	public ScoresDataClass scores;



	//data
	public  DataDataClass data;
	public  RankedPlayer[] rankedPlayers;

	public responseDataClass(JSONObject jsnObj){

		try{
			if (jsnObj.HasField("deviceid")) {
			deviceid = jsnObj.GetField ("deviceid").str;
				}
			if (jsnObj.HasField("userprofile")) {
			userprofile = new UserprofileDataClass (jsnObj.GetField ("userprofile"));
				}
			if (jsnObj.HasField("userprofile")) {
			userprofile = new UserprofileDataClass (jsnObj.GetField ("userprofile"));
				}
			if (jsnObj.HasField("scores")) {
			scores = new ScoresDataClass (jsnObj.GetField ("scores"));
				}
			if (jsnObj.HasField("data")) {
			data = new DataDataClass (jsnObj.GetField ("data"));
				}
			// An empty rankedPlayers list returns early and leaves rankedPlayers null, not a
			// zero-length array.
			if (jsnObj.HasField("rankedPlayers")) {

			List<JSONObject> sublist = jsnObj.GetField ("rankedPlayers").list;
				if (sublist.Count == 0)
					return;

					rankedPlayers = new RankedPlayer[sublist.Count];

					for (int i = 0; i < sublist.Count; i++) {

						rankedPlayers[i] = new RankedPlayer(sublist[i]);
					}
				}
		}
		catch(Exception e){

		}
	}
}

public class RankedPlayer  
{
	public int rank;
	public string userName;
	public string score;

	public RankedPlayer(JSONObject jsnObj){

		try{
			if (jsnObj.HasField("rank")) {
				// rank arrives as a JSON number and is truncated to int, so 4.0 becomes 4;
				// userName and score are read as strings.
				rank = (int)(jsnObj.GetField ("rank").n);
			}
			if (jsnObj.HasField("userName")) {
				userName = jsnObj.GetField ("userName").str;
			}
			if (jsnObj.HasField("score")) {
				score = jsnObj.GetField ("score").str;
			}
		}
		catch(Exception e){

		}
	}
}
public class ScoresDataClass  
{
	public string globalrank;
	public string hrsrank;
	public RankedPlayer[] top24hrsPlayers;

	public ScoresDataClass(JSONObject jsnObj){

		try{
			if (jsnObj.HasField("globalrank")) {
				globalrank = jsnObj.GetField ("globalrank").str;
			}
			if (jsnObj.HasField("hrsrank")) {
				hrsrank = jsnObj.GetField ("hrsrank").str;
			}
			// As with rankedPlayers, an empty list leaves top24hrsPlayers null; each entry goes
			// through RankedPlayer's constructor.
			if (jsnObj.HasField("top24hrsPlayers")) {

				List<JSONObject> sublist = jsnObj.GetField ("top24hrsPlayers").list;
				if (sublist.Count == 0)
					return;

				top24hrsPlayers = new RankedPlayer[sublist.Count];

				for (int i = 0; i < sublist.Count; i++) {

					top24hrsPlayers[i] = new RankedPlayer(sublist[i]);
				}
			}
		}
		catch(Exception e){

		}
	}
}
