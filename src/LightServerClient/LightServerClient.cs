/*
 * Posts scores to the LightServer over HTTP and fetches leaderboards, and reports what happens
 * through EventManager events. Instance makes a single client on a kept GameObject, because the
 * coroutines need a MonoBehaviour to run on. When a score post fails, it is appended to scores.dat
 * through Util. PostSavedScoreIfExists empties that file and resends the saved posts in order, and
 * any that fail again append themselves back. A successful post publishes SCORE_SAVE_SUCCESS with
 * the id and name the server returns; a leaderboard load publishes its rows, or an error event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LordeVo;
using MiniJSON;
using UnityEngine;

public class LightServerClient : MonoBehaviour
{
    // The LightServer's address: this machine.
    public static string ServerUrl = "http://localhost:8080/";

    /// <summary>
    /// Serializable because BinaryFormatter writes lists of these to scores.dat.
    /// </summary>
    [Serializable]
    private class ScorePost
    {
        public string UserId;
        public string OldUserId;
        public string Name;
        public string Mode;
        public int Score;
    }

    private const string fileName = "scores.dat";
    private static LightServerClient instance;

    public static LightServerClient Instance
    {
        get
        {
            if (instance == null)
            {
                // Made on first use and kept across level loads; instance is set only here.
                GameObject go = new GameObject("LightServerClient");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<LightServerClient>();
            }
            return instance;
        }
    }

    public void PostNewScore(string userId, string oldUserId, string name, string mode, int score)
    {
        ScorePost post = new ScorePost();
        post.UserId = userId;
        post.OldUserId = oldUserId;
        post.Name = name;
        post.Mode = mode;
        post.Score = score;
        StartCoroutine(SendScore(post));
    }

    // Sends the posts that could not reach the server before, one after another, then forgets them.
    public void PostSavedScoreIfExists()
    {
        List<ScorePost> saved = savedPosts();
        if (saved.Count == 0)
        {
            return;
        }

        // The file is emptied before resending, so a post that fails again is stored once and not
        // next to its old copy. Util waits for this queued write before the next load.
        Util.SaveFile(fileName, new List<ScorePost>());
        StartCoroutine(SendOneAfterAnother(saved));
    }

    private IEnumerator SendOneAfterAnother(List<ScorePost> posts)
    {
        foreach (ScorePost post in posts)
        {
            // Yielding the inner coroutine waits for each send to finish before the next one
            // starts.
            yield return StartCoroutine(SendScore(post));
        }
    }

    public void GetLeaderboard(string mode, string userId)
    {
        StartCoroutine(LoadLeaderboard(mode, userId));
    }

    private static List<ScorePost> savedPosts()
    {
        return Util.FileExists(fileName) ? (List<ScorePost>)Util.LoadFile(fileName) : new List<ScorePost>();
    }

    private IEnumerator SendScore(ScorePost post)
    {
        // A post made before the player had an id goes under the id the player has now.
        if (string.IsNullOrEmpty(post.UserId))
        {
            post.UserId = PlayerDataManager.Instance.UserId;
        }

        WWWForm form = new WWWForm();
        // Null ids and names are sent as empty strings; mode is sent unchanged.
        form.AddField("userId", post.UserId ?? "");
        form.AddField("oldUserId", post.OldUserId ?? "");
        form.AddField("name", post.Name ?? "");
        form.AddField("mode", post.Mode);
        form.AddField("score", post.Score);

        WWW www = new WWW(ServerUrl + "scores", form);
        yield return www;

        if (www.error != null)
        {
            Util.LogError("Score kept to be sent later: " + www.error);
            // The stored post keeps the UserId that may have been filled in above.
            List<ScorePost> saved = savedPosts();
            saved.Add(post);
            Util.SaveFile(fileName, saved);
            yield break;
        }

        // The reply must be a JSON object with string "id" and "name"; a missing key throws inside
        // the coroutine, and no event is published.
        Dictionary<string, object> answer = (Dictionary<string, object>)Json.Deserialize(www.text);
        ScoreEventData data = new ScoreEventData();
        data.Id = (string)answer["id"];
        data.Name = (string)answer["name"];
        EventManager.Publish(LightServerEvent.SCORE_SAVE_SUCCESS, new EventMessage(data));
    }

    private IEnumerator LoadLeaderboard(string mode, string userId)
    {
        WWW www = new WWW(ServerUrl + "leaderboard?mode=" + Uri.EscapeDataString(mode) + "&userId=" + Uri.EscapeDataString(userId ?? ""));
        yield return www;

        if (www.error != null)
        {
            Util.LogError("Leaderboard not loaded: " + www.error);
            EventManager.Publish(LightServerEvent.LOAD_LEADERBOARD_ERROR);
            yield break;
        }

        LeaderboardEventData data = new LeaderboardEventData();
        data.ScoreList = new List<ScoreData>();
        foreach (Dictionary<string, object> row in (List<object>)Json.Deserialize(www.text))
        {
            ScoreData score = new ScoreData();
            // MiniJSON gives JSON numbers as a wider type than int, so they are converted.
            score.Position = Convert.ToInt32(row["position"]);
            score.Name = (string)row["name"];
            score.Score = Convert.ToInt32(row["score"]);
            data.ScoreList.Add(score);
        }
        EventManager.Publish(LightServerEvent.LOAD_LEADERBOARD_SUCCESS, new EventMessage(data));
    }
}
