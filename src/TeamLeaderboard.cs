/*
 * Shows the finished match's score and eight team totals, each in a slot with a logo, and places a
 * popup next to the player's chosen team. Start seeds PlayerPrefs on the first run. It then either
 * posts the running score through PostScore or, when offline, draws the stored totals with
 * OfflineScore and adds the score to SAVED_SCORE. A successful reply overwrites the stored
 * Score_n/Team_n pairs and clears SAVED_SCORE, so the offline view later shows the last server
 * order. A failed reply falls back to the offline path. Slot i of TeamScoreText, TeamStatsLogo and
 * TeamLogoPosition are read together, so the three lists must share one order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using SimpleJSON;
using DG.Tweening;

public class TeamLeaderboard : MonoBehaviour
{
    /// <summary>
    /// Per-slot logo images, score texts and position anchors; the offline loop reads index 0 to 7,
    /// so each list needs at least eight entries.
    /// </summary>
    public List<Image> TeamStatsLogo;
    public List<Text> TeamScoreText;
    /// <summary>
    /// Scores and names parsed from the latest reply, filled in step so index i of each describes
    /// the same team.
    /// </summary>
    List<int> TeamScore;
    List<string> TeamName;
    /// <summary>
    /// Running sum kept in TOTAL_SCORE_STATS; it starts at 8, matching the eight seeded scores of
    /// 1, and PostScore adds each server score to it.
    /// </summary>
    int TOTAL_SCORE = 8;

    List<float> percentScore;
    public List<RectTransform> TeamLogoPosition;

    /// <summary>
    /// Team codes written into the eight stored slots on the first run, in this order.
    /// </summary>
    List<string> OfflineTeamName = new List<string>() { "IND", "AUS", "SA", "NZ", "PAK", "SL", "WI", "ENG" };

    /// <summary>
    /// Offset from a slot's anchor to the popup; y subtracts popupY, so -20 moves the popup 20
    /// units up.
    /// </summary>
    float popupY = -20.0f;
    public RectTransform yourScorePopup;
    public Text yourScore;
    float popupX = 250.0f;
    public Sprite indLogo, ausLogo, saLogo, nzLogo, pakLogo, slLogo, wiLogo, engLogo;

    /// <summary>
    /// Address the score JSON is posted to, set in the Inspector.
    /// </summary>
    public string link_team_score;


    List<int> xPos = new List<int>() { -245, -85, 85, 245 };
    List<int> yPos = new List<int>() { 6, -153 };


    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so this runs only on the first launch and seeds
        // every slot with score 1 and its team code.
        if (PlayerPrefs.GetInt("INIT") == 0)
        {
            PlayerPrefs.SetInt("INIT", 1);
            for (int i = 0; i < 8; i++)
            {
                PlayerPrefs.SetInt("Score_" + (i + 1), 1);
                PlayerPrefs.SetString("Team_" + (i + 1), OfflineTeamName[i]);
            }
            PlayerPrefs.SetInt("TOTAL_SCORE_STATS", 8);
        }
        // The custom format "##,###" groups digits (12345 becomes "12,345") but prints nothing for
        // 0, hence the override below.
        yourScore.text = GameManager._obj.GAME_SCORE.ToString("##,###");

        if (GameManager._obj.GAME_SCORE == 0)
        {
            yourScore.text = "0";
        }
        // Fresh lists on each screen start, so a reply is never appended to an earlier one.
        TeamScore = new List<int>();
        TeamName = new List<string>();
        if (ThirdParties.i.IsInternetAvailable())
        {
            // Sends the score saved from offline matches plus this one: 300 saved and 150 now
            // sends 450. PostScore clears the saved part only on success.
            int prevScore = PlayerPrefs.GetInt("SAVED_SCORE") + GameManager._obj.GAME_SCORE;
            UpdateScoreToServer(prevScore, GameManager._obj.SELECTED_TEAM);
        }
        else
        {
            // Offline, the screen shows stored totals, and this match's score is added to the
            // pending SAVED_SCORE for the next online visit.
            OfflineScore();
            int prevScor = PlayerPrefs.GetInt("SAVED_SCORE") + GameManager._obj.GAME_SCORE;
            PlayerPrefs.SetInt("SAVED_SCORE", prevScor);
            Debug.Log("no internet prevScore : " + prevScor);
        }
    }

    public void UpdateScoreToServer(int score, string team)
    {
        StartCoroutine(PostScore(score, team));
    }

    /// <summary>
    /// Posts score and team as JSON and waits for the reply. On success it expects an array of
    /// objects with Team and Score fields and redraws the slots in that order.
    /// </summary>
    IEnumerator PostScore(int score, string team)
    {

        JSONObject jsonString = new JSONObject();

        jsonString.AddField("score", score);
        jsonString.AddField("team", team);


        Debug.Log("jsonString--------register  : " + jsonString.ToString());

        // Passing body bytes to WWW makes the request a POST.
        byte[] pData = ASCIIEncoding.ASCII.GetBytes(jsonString.ToString());

        WWW request = new WWW(link_team_score, pData);
        yield return request;

        CancelInvoke("RequestTimedOut");

        // A failure is handled like being offline: stored totals are drawn and the score is kept
        // in SAVED_SCORE, the same sum that was sent.
        if (request.error != null)
        {
            OfflineScore();
            int prevScore = PlayerPrefs.GetInt("SAVED_SCORE") + GameManager._obj.GAME_SCORE;
            PlayerPrefs.SetInt("SAVED_SCORE", prevScore);
            Debug.Log("Error prevScore : " + prevScore);
            Debug.Log("request error: " + request.error);
        }
        else
        {
            Debug.Log("******************leaderboard success*******************");

            // jd.Count is the number of team entries in the reply.
            JSONNode jd = JSON.Parse(request.text);
            // The server now holds the pending score, so the local backlog is cleared.
            PlayerPrefs.SetInt("SAVED_SCORE", 0);
            Debug.Log("Number of field  : " + jd.Count);

            for (int i = 0; i < jd.Count; i++)
            {

                string teamName = jd[i]["Team"].Value;
                int ScoreValue = jd[i]["Score"].AsInt;
                // Stores the reply by position so OfflineScore can redraw the same list without a
                // connection.
                PlayerPrefs.SetInt("Score_" + (i + 1), ScoreValue);
                PlayerPrefs.SetString("Team_" + (i + 1), teamName);
                // Added onto the current value: 8 plus replies of 10 and 20 stores 38.
                TOTAL_SCORE = TOTAL_SCORE + ScoreValue;
                PlayerPrefs.SetInt("TOTAL_SCORE_STATS", TOTAL_SCORE);
                TeamScore.Add(ScoreValue);
                TeamName.Add(teamName);
            }
            // An empty reply leaves the slots and the popup as they were.
            if (TeamScore.Count > 0)
            {
                for (int i = 0; i < TeamScore.Count; i++)
                {
                    TeamScoreText[i].text = TeamScore[i].ToString("#,0");
                    // Each code maps to one logo sprite, and a name matching none leaves the
                    // slot's image unchanged. The popup moves beside the slot whose team is the
                    // selected one, so an anchor at (-245, 6) puts it at (5, 26).
                    if (TeamName[i] == "IND")
                    {
                        SetTeamLogo(TeamStatsLogo[i], indLogo);
                        if (GameManager._obj.SELECTED_TEAM == "IND")
                        {
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                        }
                    }
                    if (TeamName[i] == "AUS")
                    {
                        SetTeamLogo(TeamStatsLogo[i], ausLogo);
                        if (GameManager._obj.SELECTED_TEAM == "AUS")
                        {
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                        }
                    }
                    if (TeamName[i] == "SA")
                    {
                        SetTeamLogo(TeamStatsLogo[i], saLogo);
                        if (GameManager._obj.SELECTED_TEAM == "SA")
                        {
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                        }
                    }
                    if (TeamName[i] == "NZ")
                    {
                        SetTeamLogo(TeamStatsLogo[i], nzLogo);
                        if (GameManager._obj.SELECTED_TEAM == "NZ")
                        {
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                        }
                    }
                    if (TeamName[i] == "PAK")
                    {
                        SetTeamLogo(TeamStatsLogo[i], pakLogo);
                        if (GameManager._obj.SELECTED_TEAM == "PAK")
                        {
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                        }
                    }
                    if (TeamName[i] == "SL")
                    {
                        SetTeamLogo(TeamStatsLogo[i], slLogo);
                        if (GameManager._obj.SELECTED_TEAM == "SL")
                        {
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                        }
                    }
                    if (TeamName[i] == "WI")
                    {
                        SetTeamLogo(TeamStatsLogo[i], wiLogo);
                        if (GameManager._obj.SELECTED_TEAM == "WI")
                        {
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                        }
                    }
                    if (TeamName[i] == "ENG")
                    {
                        SetTeamLogo(TeamStatsLogo[i], engLogo);
                        if (GameManager._obj.SELECTED_TEAM == "ENG")
                        {
                            yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds a new sprite over the whole texture of the given sprite, with its pivot at the
    /// centre, and assigns it to the image.
    /// </summary>
    void SetTeamLogo(Image teamLogo, Sprite sprt)
    {
        Texture2D logoTexture = sprt.texture;
        Sprite logoSprite = Sprite.Create(logoTexture, new Rect(0, 0, logoTexture.width, logoTexture.height), new Vector2(0.5f, 0.5f));
        teamLogo.sprite = logoSprite;
    }

    /// <summary>
    /// Draws the eight stored slots from PlayerPrefs, as written by the first-run seed or the last
    /// successful reply, with the same logo and popup rules as PostScore.
    /// </summary>
    void OfflineScore()
    {
        for (int i = 0; i < 8; i++)
        {
            // Slot i reads key Score_(i+1), so slots 0 to 7 map to Score_1 to Score_8.
            TeamScoreText[i].text = PlayerPrefs.GetInt("Score_" + (i + 1)).ToString("#,0");

            // The stored code is compared in an else-if chain, so only the first matching team
            // sets the logo and the popup.
            if (PlayerPrefs.GetString("Team_" + (i + 1)) == "IND")
            {
                SetTeamLogo(TeamStatsLogo[i], indLogo);
                if (GameManager._obj.SELECTED_TEAM == "IND")
                {
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                }
            }
            else if (PlayerPrefs.GetString("Team_" + (i + 1)) == "AUS")
            {
                SetTeamLogo(TeamStatsLogo[i], ausLogo);
                if (GameManager._obj.SELECTED_TEAM == "AUS")
                {
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                }
            }
            else if (PlayerPrefs.GetString("Team_" + (i + 1)) == "SA")
            {
                SetTeamLogo(TeamStatsLogo[i], saLogo);
                if (GameManager._obj.SELECTED_TEAM == "SA")
                {
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                }
            }
            else if (PlayerPrefs.GetString("Team_" + (i + 1)) == "NZ")
            {
                SetTeamLogo(TeamStatsLogo[i], nzLogo);
                if (GameManager._obj.SELECTED_TEAM == "NZ")
                {
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                }
            }
            else if (PlayerPrefs.GetString("Team_" + (i + 1)) == "PAK")
            {
                SetTeamLogo(TeamStatsLogo[i], pakLogo);
                if (GameManager._obj.SELECTED_TEAM == "PAK")
                {
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                }
            }
            else if (PlayerPrefs.GetString("Team_" + (i + 1)) == "SL")
            {
                SetTeamLogo(TeamStatsLogo[i], slLogo);
                if (GameManager._obj.SELECTED_TEAM == "SL")
                {
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                }
            }
            else if (PlayerPrefs.GetString("Team_" + (i + 1)) == "WI")
            {
                SetTeamLogo(TeamStatsLogo[i], wiLogo);
                if (GameManager._obj.SELECTED_TEAM == "WI")
                {
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                }
            }
            else if (PlayerPrefs.GetString("Team_" + (i + 1)) == "ENG")
            {
                SetTeamLogo(TeamStatsLogo[i], engLogo);
                if (GameManager._obj.SELECTED_TEAM == "ENG")
                {
                    yourScorePopup.anchoredPosition = new Vector2(TeamLogoPosition[i].anchoredPosition.x + popupX, TeamLogoPosition[i].anchoredPosition.y - popupY);
                }
            }

        }

    }
}
