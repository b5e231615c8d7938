/*
 * Talks to a remote leaderboard over HTTP POST and writes the replies into a LeaderboardScreen. A
 * single persistent instance waits in Update until the plugin supplies a device id, then sends one
 * profile request whose reply fills PlayerName and EmailId, sets initializedLeaderboard and may
 * push the stored best score once. After that, SubmitScore, fetchScore and fetchNextScore each
 * start a coroutine that posts a hand-built JSON body as the form field "request", parses the
 * reply through JSONObject and responseDataClass, and fills globalEntries rows. Rank-paging state
 * lives in static fields, so fetchNextScore relies on the ranks recorded by the previous fetch or
 * submit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;


/// <summary>
/// The coroutines read instance fields such as leaderBoard, leaderboardScreen and currentScore only
/// after the reply arrives, so a second call made before then redirects the earlier reply to the
/// newer board and screen.
/// </summary>
public class VelrinorBoard : MonoBehaviour {

    /// <summary>
    /// Empty until Update copies it from the plugin; every public request method does nothing while
    /// it is empty.
    /// </summary>
    public static string deviceId = string.Empty;
    public static string Gameid = "YOUR_GAME_ID";
    public static string baseUrl = "https://server11.example/leaderboard";

    public static bool initializedLeaderboard = false;

    /// <summary>
    /// Lowest and highest rank of the rows last written to globalEntries, which fetchNextScore
    /// pages from. They are reset to 0 and -1 before each submit or fetch, and maxPlayerIndex drops
    /// by one when the player's own row replaces slot 4.
    /// </summary>
    public static int minPlayerIndex = 0;
    public static int maxPlayerIndex = -1;

    /// <summary>
    /// Set once the initial best-score push has been made, so InitStart pushes bestScore at most
    /// once while the process runs.
    /// </summary>
    public static bool sentHighScoreToServer = false;

    public float currentScore;
    /// <summary>
    /// Read by InitStart as the score to push; nothing here assigns it.
    /// </summary>
    public static float bestScore;

    /// <summary>
    /// Takes 0 or 1 in the branches below; the request_id suffix is leaderBoard + 1, so 0 sends
    /// Gameid plus "1" and 1 sends Gameid plus "2".
    /// </summary>
    public int leaderBoard = 0;

    /// <summary>
    /// Rank range that startFetchNextScore sends as startingrank and endingrank; fetchNextScore
    /// recomputes both before each request.
    /// </summary>
    public static int minrank = 0;
    public static int maxrank = 5;

    public LeaderboardScreen leaderboardScreen = null;

    public static string EmailId = string.Empty;
    public static string PlayerName = string.Empty;

    /// <summary>
    /// Last daily rank text seen for each board, in the form "rank/total"; it stays empty until a
    /// submit whose reply reaches the rows stores one, and the next such submit compares against it
    /// to get the rank change.
    /// </summary>
    public static string prevRankChase = string.Empty;
    public static string prevRankPursuit = string.Empty;

    /// <summary>
    /// Global rank text for each board from the last submit, with backslashes removed.
    /// </summary>
    public static string globalLeaderBoard1Rank = string.Empty;
    public static string globalLeaderBoard2Rank = string.Empty;

    /// <summary>
    /// dailyRank is the latest hrsrank text and rankDailyDifference is previous rank minus new rank
    /// from the last submit; startFetchNextScore reuses both to mark the player's row.
    /// </summary>
    public string dailyRank = string.Empty;
    public int rankDailyDifference = 0;

    void Start()
    {
        try
        {
        }
        catch (System.Exception)
        {
            deviceId = string.Empty;
        }
    }

    /// <summary>
    /// Polls every frame; nothing else in this class starts the profile request.
    /// </summary>
    public void Update()
    {
        // StartCoroutine runs InitStart up to its first yield before returning, so calledInitStart
        // is already true on the next frame and this check stops a second request.
        if (Reign.Plugin.AdMob_AdPlugin_Android.deviceIdU.Equals(string.Empty) || calledInitStart)
            return;

        deviceId = Reign.Plugin.AdMob_AdPlugin_Android.deviceIdU;

        Uri myUri = new Uri(baseUrl + "/api/parse");
        StartCoroutine(InitStart(myUri.ToString()));

    }

    public static bool calledInitStart = false;
    /// <summary>
    /// Sends the device-check request and, on an accepted reply, records the profile and pushes
    /// bestScore once to board 0 with no screen, so startSubmitScore stops after storing the global
    /// rank.
    /// </summary>
    private IEnumerator InitStart(string myUri)
    {

        calledInitStart = true;
        string osVersion = System.Environment.OSVersion.Version.ToString();

        // The body is built by string concatenation; only deviceId is escaped, using URL encoding,
        // and request_id uses the current leaderBoard + 1.
        string postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + (leaderBoard + 1) + "\", \"device_info\":{ \"os\":\"wp\", \"osversion\": \"" + osVersion + "\",\"model\":\"GT-I9300\", \"isemulator\": false, \"gameversion\": \"1.0\", \"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" }, \"request\": { \"type\": \"check device Id\" } }}";
        WWWForm form = new WWWForm();
        form.AddField("request", postData);

        var www = new WWW(myUri, form);
        yield return www;
        string responseString = www.text;
        try
        {

            if (responseString != null)
            {

                JSONObject jobj = new JSONObject(responseString);
                responseDataClass responseData = new responseDataClass(jobj);
                // Every later step runs only when the reply's data.code is the string "0000"; a
                // reply without a code leaves code null, and the Equals call then throws into the
                // empty catch, dropping the reply.
                if (responseData != null && responseData.data != null && responseData.data.code.Equals("0000"))
                {

                    // Either a user name or a non-empty email list is enough to mark the
                    // leaderboard initialized; if neither is present the flag stays false and
                    // later calls to SubmitScore and the fetch methods only call Start and return.
                    if (responseData.userprofile != null && responseData.userprofile.userName != null)
                    {
                        PlayerName = responseData.userprofile.userName;
                        initializedLeaderboard = true;
                    }

                    if (responseData.userprofile != null && responseData.userprofile.email != null && responseData.userprofile.email.Length > 0)
                    {
                        EmailId = responseData.userprofile.email.ElementAt(0);
                        initializedLeaderboard = true;
                    }

                    // sentHighScoreToServer is set even when SubmitScore returns early because the
                    // flag above stayed false, so this push is not tried again.
                    if (!sentHighScoreToServer)
                    {
                        currentScore = bestScore;
                        SubmitScore(null, currentScore, 0);
                        sentHighScoreToServer = true;
                    }
                }
            }

        }
        catch { }

    }

    /// <summary>
    /// Stores the score, board and screen on this instance for startSubmitScore to read, resets the
    /// paging indices and starts the request; a null ldbScreen means only the global rank and the
    /// rank-one achievement are updated.
    /// </summary>
    public void SubmitScore(LeaderboardScreen ldbScreen, float score, int leaderboardId)
    {
        // Before a profile reply has set initializedLeaderboard, no request is sent: the method
        // calls Start and returns without keeping the score, board or screen.
        if (!initializedLeaderboard)
        {
            Start();
            return;
        }
        currentScore = score;
        leaderBoard = leaderboardId;
        leaderboardScreen = ldbScreen;
        if (deviceId != null && !deviceId.Equals(string.Empty))
        {
            try
            {

                maxPlayerIndex = -1;
                minPlayerIndex = 0;
                Uri myUri = new Uri(baseUrl + "/sendscoreapi/parse");
                StartCoroutine(startSubmitScore(myUri.ToString()));

            }
            catch (System.Exception)
            {
            }
        }
    }


    /// <summary>
    /// Posts the score, then from an accepted reply stores the global rank for the board, saves the
    /// rank-one achievement when that rank is 1 and, if a screen was given, fills its rows, the
    /// rank change and the player's row.
    /// </summary>
    private IEnumerator startSubmitScore(string myUri)
    {



        // The score is cast to int, which truncates, so 123.9 is sent as "123".
        string postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + (leaderBoard + 1) + "\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"update and send score\", \"data\":{ \"score\":\"" + (int)currentScore + "\" } } }}";
        WWWForm form = new WWWForm();
        form.AddField("request", postData);
        var www = new WWW(myUri, form);

        yield return www;
        string responseString = www.text;

        try
        {

            if (responseString != null)
            {
                // The key renames let responseDataClass find the fields under the names it reads,
                // top24hrsPlayers and hrsrank. Replace acts on the whole text, so any value
                // holding these substrings is rewritten too.
                responseString = responseString.Replace("5top24hrsPlayers", "top24hrsPlayers").Replace("24hrsrank", "hrsrank");
                JSONObject jobj = new JSONObject(responseString);
                responseDataClass responseData = new responseDataClass(jobj);
                if (responseData != null && responseData.data != null && responseData.data.code.Equals("0000"))
                {

                    if (responseData.scores != null && responseData.scores.globalrank != null)
                    {
                        if (leaderBoard == 0)
                        {
                            // globalrank reads as "rank/total" once backslashes are removed; e.g.
                            // "1/350" splits to "1", which parses to 1 and saves the achievement.
                            // A non-numeric first part makes Int32.Parse throw into the outer
                            // catch, which skips the rest of the reply.
                            globalLeaderBoard1Rank = string.Empty + responseData.scores.globalrank.Replace("\\", string.Empty);
                            var scoresListFields = globalLeaderBoard1Rank.Split('/');
                            if (scoresListFields.Length >= 1)
                            {
                                int tempRankGlobal = Int32.Parse(scoresListFields[0]);
                                if (tempRankGlobal == 1)
                                {
                                    Game.achGlobalRankOneAchieved = 1;
                                    Game.SaveGlobalRankOneAchievement();
                                }
                            }
                        }
                        else
                        {
                            // Any non-zero leaderBoard takes this branch and updates the second
                            // board's rank.
                            globalLeaderBoard2Rank = string.Empty + responseData.scores.globalrank.Replace("\\", string.Empty);
                            var scoresListFields = globalLeaderBoard2Rank.Split('/');
                            if (scoresListFields.Length >= 1)
                            {
                                int tempRankGlobal = Int32.Parse(scoresListFields[0]);
                                if (tempRankGlobal == 1)
                                {
                                    Game.achGlobalRankOneAchieved = 1;
                                    Game.SaveGlobalRankOneAchievement();
                                }
                            }
                        }


                    }
                    if (responseData.scores != null && responseData.scores.hrsrank != null)
                    {

                    }

                    // With no screen, as in the push from InitStart, the coroutine ends here after
                    // the global rank is stored.
                    if (leaderboardScreen == null)
                        yield break;
                    if (responseData.scores != null && responseData.scores.top24hrsPlayers != null)
                    {

                        // Index of the player's own row, matched by comparing PlayerName with
                        // userName; it stays -1 when the player is not among the returned players.
                        int meRankIndex = -1;
                        // Row i of globalEntries shows player i, so the screen needs at least as
                        // many rows as players returned; the first and last ranks become
                        // minPlayerIndex and maxPlayerIndex for paging.
                        for (int i = 0; i < responseData.scores.top24hrsPlayers.Length; i++)
                        {

                            if (i == 0)
                                minPlayerIndex = responseData.scores.top24hrsPlayers.ElementAt(0).rank;

                            if (i == responseData.scores.top24hrsPlayers.Length - 1)
                                maxPlayerIndex = responseData.scores.top24hrsPlayers.ElementAt(i).rank;

                            leaderboardScreen.globalEntries[i].playerRank.text = responseData.scores.top24hrsPlayers.ElementAt(i).rank + string.Empty;
                            if (PlayerName.Equals(responseData.scores.top24hrsPlayers.ElementAt(i).userName))
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = "Me";
                                meRankIndex = i;
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = responseData.scores.top24hrsPlayers.ElementAt(i).userName;
                            }
                            leaderboardScreen.globalEntries[i].playerScore.text = responseData.scores.top24hrsPlayers.ElementAt(i).score;

                        }
                        int prevRank = -1;
                        int currentRank = -1;

                        // If hrsrank is absent the Replace call throws and the catch ends the
                        // coroutine, leaving the rows already written.
                        dailyRank = responseData.scores.hrsrank.Replace("\\", string.Empty);
                        // With a stored previous rank for this board, the change is previous minus
                        // new: stored "12/400" and new "9/400" give 12 - 9 = 3, a positive value
                        // for moving up. Either way the new rank replaces the stored one.
                        if (((leaderBoard == 0) && !prevRankChase.Equals(string.Empty)) ||
                            ((leaderBoard == 1) && !prevRankPursuit.Equals(string.Empty)))
                        {

                            string prevRankStr = string.Empty;
                            if (leaderBoard == 0)
                            {
                                prevRankStr = prevRankChase;
                                prevRankChase = dailyRank;
                            }
                            else
                            {
                                prevRankStr = prevRankPursuit;
                                prevRankPursuit = dailyRank;
                            }

                            var scoresListFields = prevRankStr.Split('/');
                            if (scoresListFields.Length >= 1)
                            {
                                prevRank = Int32.Parse(scoresListFields[0]);
                            }
                            scoresListFields = dailyRank.Split('/');
                            if (scoresListFields.Length >= 1)
                            {
                                currentRank = Int32.Parse(scoresListFields[0]);
                            }
                            // The change is shown on the player's row, or on slot 4 when the
                            // player is not among the returned rows, since slot 4 is overwritten
                            // with the player's own row below.
                            if (meRankIndex != -1)
                            {
                                leaderboardScreen.globalEntries[meRankIndex].UpdateRanks(prevRank - currentRank);
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[4].UpdateRanks(prevRank - currentRank);
                            }
                            rankDailyDifference = prevRank - currentRank;
                        }
                        else
                        {
                            // First submit for this board: only the rank is stored and a change of
                            // 0 is shown.
                            if (leaderBoard == 0)
                            {
                                prevRankChase = dailyRank;
                            }
                            else
                            {
                                prevRankPursuit = dailyRank;
                            }

                            if (meRankIndex != -1)
                            {
                                leaderboardScreen.globalEntries[meRankIndex].UpdateRanks(0);
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[4].UpdateRanks(0);
                            }
                        }

                        // rankText shows globalrank, not the daily rank used for the rows.
                        leaderboardScreen.rankText.text = string.Empty + responseData.scores.globalrank.Replace("\\", string.Empty);
                        // When the player is absent, slot 4 becomes their row with the daily rank
                        // and a blank score; maxPlayerIndex drops by one because the player it
                        // pointed to is now hidden, e.g. rows ranked 1 to 5 leave it at 4, so the
                        // next forward page starts at rank 5.
                        if (meRankIndex == -1)
                        {
                            leaderboardScreen.globalEntries[4].playerRank.text = dailyRank;
                            leaderboardScreen.globalEntries[4].playerName.text = "Me";
                            leaderboardScreen.globalEntries[4].playerScore.text = string.Empty;
                            maxPlayerIndex--;
                        }
                        // Passes the shared message label to GameoverScreen.updatePercentage only
                        // when both the screen handler and its label exist.
                        if (ScreenHandler.instance != null && ScreenHandler.instance.userMessageLabel != null)
                        {
                            GameoverScreen.updatePercentage(ScreenHandler.instance.userMessageLabel);
                        }
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same gating and setup as SubmitScore but sends no score; the reply fills the rows from the
    /// top-ranked list.
    /// </summary>
    public void fetchScore(LeaderboardScreen ldbScreen, int leaderboardId)
    {
        if (!initializedLeaderboard)
        {
            Start();
            return;
        }
        leaderBoard = leaderboardId;
        leaderboardScreen = ldbScreen;
        if (deviceId != null && !deviceId.Equals(string.Empty))
        {
            try
            {
                maxPlayerIndex = -1;
                minPlayerIndex = 0;
                Uri myUri = new Uri(baseUrl + "/fetchScoreAndRankApi/parse");
                StartCoroutine(startFetchScore(myUri.ToString()));

            }
            catch (System.Exception)
            {
            }
        }
    }


    private IEnumerator startFetchScore(string myUri)
    {


        string postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + (leaderBoard + 1) + "\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"fetch Scores And Ranks\" } }}";
        WWWForm form = new WWWForm();
        form.AddField("request", postData);
        var www = new WWW(myUri, form);

        yield return www;
        string responseString = www.text;

        try
        {

            if (responseString != null)
            {
                // This reply names its lists topRankedPlayers and rankedPlayers; the renames map
                // them onto top24hrsPlayers and scores, so the top list is read as
                // scores.top24hrsPlayers. The capital R in topRankedPlayers keeps the last
                // replacement from matching it.
                responseString = responseString.Replace("topRankedPlayers", "top24hrsPlayers").Replace("24hrsrank", "hrsrank").Replace("rankedPlayers", "scores");
                JSONObject jobj = new JSONObject(responseString);
                responseDataClass responseData = new responseDataClass(jobj);
                if (responseData != null && responseData.data != null && responseData.data.code.Equals("0000"))
                {

                    if (responseData.scores != null && responseData.scores.globalrank != null)
                    {
                    }
                    if (responseData.scores != null && responseData.scores.hrsrank != null)
                    {

                    }

                    if (responseData.scores != null && responseData.scores.top24hrsPlayers != null)
                    {

                        int meRankIndex = -1;

                        for (int i = 0; i < responseData.scores.top24hrsPlayers.Length; i++)
                        {

                            if (i == 0)
                                minPlayerIndex = responseData.scores.top24hrsPlayers.ElementAt(0).rank;

                            if (i == responseData.scores.top24hrsPlayers.Length - 1)
                                maxPlayerIndex = responseData.scores.top24hrsPlayers.ElementAt(i).rank;

                            leaderboardScreen.globalEntries[i].playerRank.text = responseData.scores.top24hrsPlayers.ElementAt(i).rank + string.Empty;
                            if (PlayerName.Equals(responseData.scores.top24hrsPlayers.ElementAt(i).userName))
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = "Me";
                                meRankIndex = i;
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = responseData.scores.top24hrsPlayers.ElementAt(i).userName;
                            }
                            leaderboardScreen.globalEntries[i].playerScore.text = responseData.scores.top24hrsPlayers.ElementAt(i).score;

                        }


                        // The player's row is added at slot 4 only when the returned list starts
                        // at rank 1 and does not include them; dailyRank here keeps any
                        // backslashes, unlike in startSubmitScore.
                        if (meRankIndex == -1 && minPlayerIndex == 1)
                        {
                            dailyRank = responseData.scores.hrsrank;
                            leaderboardScreen.globalEntries[4].playerRank.text = dailyRank;
                            leaderboardScreen.globalEntries[4].playerName.text = "Me";
                            leaderboardScreen.globalEntries[4].playerScore.text = string.Empty;
                            maxPlayerIndex--;
                        }


                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Pages five ranks forward or back from the rows last shown, using the minPlayerIndex and
    /// maxPlayerIndex left by the previous submit or fetch, so one of those must have run first.
    /// </summary>
    public void fetchNextScore(LeaderboardScreen ldbScreen, int leaderboardId, bool forwardRank)
    {
        if (!initializedLeaderboard)
        {
            Start();
            return;
        }
        leaderBoard = leaderboardId;
        leaderboardScreen = ldbScreen;
        if (deviceId != null && !deviceId.Equals(string.Empty))
        {
            try
            {
                // Forward: after rows ending at rank 10 it asks for 11 to 15. Back: from a first
                // row of 11 it asks for 6 to 10; from 3 the raw window of -2 to 2 is clamped to 1
                // to 5, so paging back stops at the top five.
                if (forwardRank)
                {
                    minrank = maxPlayerIndex + 1;
                    maxrank = maxPlayerIndex + 5;
                }
                else
                {
                    minrank = minPlayerIndex - 5;
                    maxrank = minPlayerIndex - 1;
                    if (minrank < 1)
                        minrank = 1;
                    if (maxrank < 5)
                        maxrank = 5;
                }
                Uri myUri = new Uri(baseUrl + "/fetchscoreapi/parse");
                StartCoroutine(startFetchNextScore(myUri.ToString()));
            }
            catch (System.Exception)
            {
            }
        }
    }


    private IEnumerator startFetchNextScore(string myUri)
    {


        // The window comes from minrank and maxrank as set by fetchNextScore; scope is always
        // 24hrs.
        string postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + (leaderBoard + 1) + "\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"fetch scores\", \"data\":{ \"scope\":\"24hrs\" , \"startingrank\":\"" + minrank + "\",\"endingrank\":\"" + maxrank + "\"} } }}";
        WWWForm form = new WWWForm();
        form.AddField("request", postData);
        var www = new WWW(myUri, form);

        yield return www;
        string responseString = www.text;

        try
        {

            if (responseString != null)
            {
                JSONObject jobj = new JSONObject(responseString);
                responseDataClass responseData = new responseDataClass(jobj);
                if (responseData != null && responseData.data != null && responseData.data.code.Equals("0000"))
                {

                    // This reply is read from rankedPlayers, with no key renames.
                    if (responseData.rankedPlayers != null)
                    {

                        // Rank-change marks are cleared before the new rows are written, and set
                        // again below only on the player's row.
                        leaderboardScreen.ResetUpdateRanksGlobal();

                        int meRankIndex = -1;

                        for (int i = 0; i < responseData.rankedPlayers.Length; i++)
                        {

                            if (i == 0)
                                minPlayerIndex = responseData.rankedPlayers.ElementAt(0).rank;

                            if (i == responseData.rankedPlayers.Length - 1)
                                maxPlayerIndex = responseData.rankedPlayers.ElementAt(i).rank;

                            leaderboardScreen.globalEntries[i].playerRank.text = responseData.rankedPlayers.ElementAt(i).rank + string.Empty;
                            if (PlayerName.Equals(responseData.rankedPlayers.ElementAt(i).userName))
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = "Me";
                                meRankIndex = i;
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = responseData.rankedPlayers.ElementAt(i).userName;
                            }
                            leaderboardScreen.globalEntries[i].playerScore.text = responseData.rankedPlayers.ElementAt(i).score;

                        }

                        // As in startFetchScore, the player's row is added at slot 4 only on the
                        // first page. It reuses dailyRank and rankDailyDifference from earlier
                        // replies, so if no submit or fetch has set them, the row shows an empty
                        // rank and a change of 0.
                        if (meRankIndex == -1 && minPlayerIndex == 1)
                        {
                            leaderboardScreen.globalEntries[4].playerRank.text = dailyRank;
                            leaderboardScreen.globalEntries[4].playerName.text = "Me";
                            leaderboardScreen.globalEntries[4].playerScore.text = string.Empty;
                            maxPlayerIndex--;
                            leaderboardScreen.globalEntries[4].UpdateRanks(rankDailyDifference);
                        }
                        if (meRankIndex != -1)
                        {
                            leaderboardScreen.globalEntries[meRankIndex].UpdateRanks(rankDailyDifference);
                        }

                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Stores the new name and email at once, before the server replies, then sends them; unlike
    /// the other calls it needs only a device id and not initializedLeaderboard, so its reply can
    /// complete initialization.
    /// </summary>
    public void updateNameEmailId(string name, string emailid)
    {
        if (deviceId != null && !deviceId.Equals(string.Empty))
        {
            try
            {
                EmailId = emailid;
                PlayerName = name;
                Uri myUri = new Uri(baseUrl + "/updateuserapi/parse");
                StartCoroutine(startUpdateName(myUri.ToString()));

            }
            catch (System.Exception)
            {
            }
        }
    }

    private IEnumerator startUpdateName(string myUri)
    {

        string postData = string.Empty;

        // The email array is sent only when EmailId contains "@"; otherwise only userName goes,
        // and request_id is always Gameid plus "1". Both texts are escaped backslash first and
        // then quotes, so a"b becomes a\"b and the added backslash is not doubled.
        if (EmailId.Contains("@"))
        {
            postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + "1\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"update userProfile\", \"data\":{ \"userName\":\"" + PlayerName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",\"email\":[\"" + EmailId.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"] } } }}";
        }
        else
        {
            postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + "1\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"update userProfile\", \"data\":{ \"userName\":\"" + PlayerName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\" } } }}";
        }
        WWWForm form = new WWWForm();
        form.AddField("request", postData);

        var www = new WWW(myUri, form);
        yield return www;
        string responseString = www.text;
        try
        {

            if (responseString != null)
            {

                JSONObject jobj = new JSONObject(responseString);
                responseDataClass responseData = new responseDataClass(jobj);
                // An accepted reply replaces the local name and email with the server's copies and
                // sets initializedLeaderboard, which lets the submit and fetch calls send
                // requests.
                if (responseData.data != null && responseData.data.code.Equals("0000"))
                {

                    if (responseData.userprofile != null && responseData.userprofile.userName != null)
                    {
                        PlayerName = responseData.userprofile.userName;
                        initializedLeaderboard = true;
                    }

                    if (responseData.userprofile != null && responseData.userprofile.email != null && responseData.userprofile.email.Length > 0)
                    {
                        EmailId = responseData.userprofile.email[0];
                        initializedLeaderboard = true;
                    }
                }
            }

        }
        catch { }
    }

    /// <summary>
    /// Keeps the first instance across scene loads and destroys any later copy, so instance names
    /// the one object whose coroutines run the requests.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public static VelrinorBoard instance = null;

}

/// <summary>
/// Reads a user profile object; missing fields stay null, and an email list with no entries leaves
/// email null rather than an empty array, which is why callers check both null and Length.
/// </summary>
public class UserprofileDataClass
{

    public string userName;
    public string[] email;

    public UserprofileDataClass(JSONObject jsnObj)
    {
        try
        {
            if (jsnObj.HasField("userName"))
            {
                userName = jsnObj.GetField("userName").str;
            }
            if (jsnObj.HasField("email"))
            {
                List<JSONObject> listObjs = jsnObj.GetField("email").list;
                if (listObjs.Count == 0)
                    return;
                email = new string[listObjs.Count];
                for (int i = 0; i < listObjs.Count; i++)
                {
                    email[i] = listObjs[i].str;
                }
            }
        }
        catch (System.Exception)
        {
        }
    }
}

/// <summary>
/// Reads the code, result and requestid strings from a reply's data object; any absent field stays
/// null, and exceptions are swallowed, leaving whatever was read before.
/// </summary>
public class DataDataClass
{

    public string code;
    public string result;
    public string requestid;


    public DataDataClass(JSONObject jsnObj)
    {
        try
        {
            if (jsnObj.HasField("code"))
            {
                code = jsnObj.GetField("code").str;
            }

            if (jsnObj.HasField("result"))
            {
                result = jsnObj.GetField("result").str;
            }

            if (jsnObj.HasField("requestid"))
            {
                requestid = jsnObj.GetField("requestid").str;
            }

        }
        catch (System.Exception)
        {
        }
    }
}
