/*
 * Drives the leaderboard screen. Start subscribes to the LightServer success and error events
 * before sending the first request, so a reply cannot arrive ahead of its handlers. Requests go
 * through LightServerClient with "normal" or "endless" and the player's id, and results come back
 * later as events. Rows are existing children of LeaderboardPanel that get hidden and reused.
 * SwitchLeaderboard hides them all, flips the mode and requests again, and LoadLeaderboardData
 * fills one child per score, in order.
 */
using System;
using LordeVo;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

public class Leaderboard : MonoBehaviour
{
  
    public GameObject LeaderboardRow;
    public GameObject LeaderboardPanel;
    public GameObject PanelArcade;
    public GameObject PanelEndless;
    public GameObject ButtonArcade;
    public GameObject ButtonEndless;
    public GameObject TextLoading;
    public GameObject TextError;
    private IDisposable onLeaderboardSuccess;
    private IDisposable onLeaderboardError;

    /// <summary>
    /// True selects the arcade board, sent to the server as "normal"; the screen opens on arcade.
    /// </summary>
    private bool arcadeLeaderboard = true;

    public void LoadMenu()
    {
        Application.LoadLevel("Menu");
    }

    void LoadLeaderboard()
    {
        EventManager.Publish(Events.LoadLeaderboard);
        TextLoading.SetActive(true);
        LightServerClient.Instance.GetLeaderboard(arcadeLeaderboard ? "normal" : "endless", PlayerDataManager.Instance.UserId);
    }

    public void SwitchLeaderboard()
    {
        TextError.SetActive(false);
        // Hides every row of the previous board, so when the new result is shorter the extra rows
        // stay hidden.
        for (int i = LeaderboardPanel.transform.childCount - 1; i >= 0; i--)
        {
            Transform go = LeaderboardPanel.transform.GetChild(i);
            go.gameObject.SetActive(false);
        }

        arcadeLeaderboard = !arcadeLeaderboard;
        LoadLeaderboard();

        // arcadeLeaderboard already holds the new mode here. The button for the shown mode is
        // hidden, leaving only the button that switches to the other board.
        if (arcadeLeaderboard)
        {
            PanelArcade.SetActive(true);
            PanelEndless.SetActive(false);
            ButtonArcade.SetActive(false);
            ButtonEndless.SetActive(true);
        }
        else
        {
            PanelArcade.SetActive(false);
            PanelEndless.SetActive(true);
            ButtonArcade.SetActive(true);
            ButtonEndless.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {

        onLeaderboardSuccess = EventManager.GetObservable(LightServerEvent.LOAD_LEADERBOARD_SUCCESS).Subscribe(LoadLeaderboardData);
        onLeaderboardError = EventManager.GetObservable(LightServerEvent.LOAD_LEADERBOARD_ERROR).Subscribe(LoadLeaderboardError);

        LoadLeaderboard();
    }

    void OnDestroy()
    {

        onLeaderboardSuccess.Dispose();
        onLeaderboardError.Dispose();
    }

    private void LoadLeaderboardError(EventMessage message)
    {
        TextLoading.SetActive(false);
        // Only swaps the loading text for the error text; rows are left as they were.
        TextError.SetActive(true);
    }

    private void LoadLeaderboardData(EventMessage message)
    {
        TextLoading.SetActive(false);

        // The cast requires the success event to carry a LeaderboardEventData.
        LeaderboardEventData leaderboardData = (LeaderboardEventData) message.EventData;

        for (int i = 0; i < leaderboardData.ScoreList.Count; ++i)
        {
            ScoreData score = leaderboardData.ScoreList[i];
            // Row i is reused for score i, so the panel needs at least as many children as scores;
            // nothing is instantiated here.
            Transform childTransform = LeaderboardPanel.transform.GetChild(i);
            RowLeaderboard row = childTransform.GetComponent<RowLeaderboard>();


            row.Position.text = score.Position.ToString();
            row.Name.text = score.Name;
            row.Score.text = score.Score.ToString();

            childTransform.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Alternative to reusing children: creates a row from the LeaderboardRow prefab and appends it
    /// as the last child of the panel.
    /// </summary>
    private void AddRow(ScoreData score)
    {
        GameObject go = (GameObject) Instantiate(LeaderboardRow);
        RowLeaderboard row = go.GetComponent<RowLeaderboard>();

        row.Position.text = score.Position.ToString();
        row.Name.text = score.Name;
        row.Score.text = score.Score.ToString();

        go.transform.SetParent(LeaderboardPanel.transform);
    }


    // Update is called once per frame
    void Update()
    {

    }

}
