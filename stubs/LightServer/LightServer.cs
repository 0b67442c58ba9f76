// Stand-in for the LightServer, the game's online leaderboard server, which is not rebuilt.
// It keeps each player's best score per mode in memory and answers the game's client (LightServerClient):
//   POST /scores with the form fields userId, oldUserId, name, mode, score: {"id": ..., "name": ...},
//     the id and name the score was stored under; a post without a user id gets a new one, and a post
//     naming an old id moves that player's scores to the new id.
//   GET /leaderboard?mode=M: [{"position": 1, "name": ..., "score": ...}, ...], best first, ten at most.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class LightServer
{
    private class PlayerScores
    {
        public string Name = "";
        public Dictionary<string, int> Best = new Dictionary<string, int>();
    }

    private HttpListener listener = new HttpListener();
    private Dictionary<string, PlayerScores> players = new Dictionary<string, PlayerScores>();

    public LightServer(int port)
    {
        listener.Prefixes.Add("http://localhost:" + port + "/");
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        new LightServer(port).Start();
        Console.WriteLine("LightServer stand-in listening on http://localhost:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Start();
        Thread thread = new Thread(() =>
        {
            try
            {
                while (true) answer(listener.GetContext());
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        object body = null;
        lock (players)
        {
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/scores")
            {
                body = post(HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd()));
            }
            else if (request.Url.AbsolutePath == "/leaderboard" && request.QueryString["mode"] != null)
            {
                body = leaderboard(request.QueryString["mode"]);
            }
        }
        context.Response.StatusCode = body == null ? 400 : 200;
        byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(body));
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    private object post(NameValueCollection form)
    {
        int score;
        if (string.IsNullOrEmpty(form["mode"]) || !int.TryParse(form["score"], out score))
        {
            return null;
        }
        string id = string.IsNullOrEmpty(form["userId"]) ? Guid.NewGuid().ToString("N") : form["userId"];
        PlayerScores player;
        if (!players.TryGetValue(id, out player))
        {
            player = players[id] = new PlayerScores();
        }
        PlayerScores old;
        string oldId = form["oldUserId"];
        if (!string.IsNullOrEmpty(oldId) && oldId != id && players.TryGetValue(oldId, out old))
        {
            players.Remove(oldId);
            player.Name = old.Name;
            foreach (KeyValuePair<string, int> best in old.Best) keepBest(player, best.Key, best.Value);
        }
        if (!string.IsNullOrEmpty(form["name"]))
        {
            player.Name = form["name"];
        }
        keepBest(player, form["mode"], score);
        return new Dictionary<string, string> { { "id", id }, { "name", player.Name } };
    }

    private static void keepBest(PlayerScores player, string mode, int score)
    {
        int best;
        if (!player.Best.TryGetValue(mode, out best) || score > best)
        {
            player.Best[mode] = score;
        }
    }

    private object leaderboard(string mode)
    {
        return players.Values.Where(p => p.Best.ContainsKey(mode)).OrderByDescending(p => p.Best[mode]).Take(10)
            .Select((p, i) => new Dictionary<string, object> { { "position", i + 1 }, { "name", p.Name }, { "score", p.Best[mode] } })
            .ToList();
    }
}
