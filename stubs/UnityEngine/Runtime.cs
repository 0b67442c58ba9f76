// Stand-in for the Unity engine (UnityEngine): time, input, screen, log, levels, preferences, GUI and WWW.
// Host (Host.cs) sets what the engine would: the frame's time, the touch, the level that is loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        internal static float time;
    }

    public static class Input
    {
        internal static bool held;
        internal static bool down;
        internal static bool up;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// The button number is ignored here, as is the name in GetButton; Unity reports the button
        /// or virtual button that is asked for.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
        public static bool GetButton(string buttonName) { return held; }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed; Unity gives the actual screen or window size.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message throws here, where Unity logs the word Null.
            Host.Logs.Add(message.ToString());
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Log("Error: " + message);
        }
    }

    // Scenes are not written: a level that loads starts empty, and the host builds its objects.
    public static class Application
    {
        private static List<string> levels = new List<string>();

        public static string persistentDataPath { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// This is the position in the order that names were first loaded, not Unity's
        /// build-settings index, and it is -1 before any load.
        /// </summary>
        public static int loadedLevel { get { return levels.IndexOf(loadedLevelName); } }

        public static void LoadLevel(string name)
        {
            if (!levels.Contains(name))
            {
                levels.Add(name);
            }
            Host.LoadLevel(name);
        }

        public static void LoadLevel(int index)
        {
            // Only indexes of names already loaded by name are valid; any other index throws,
            // where Unity loads the scene at that build-settings index.
            LoadLevel(levels[index]);
        }
    }

    // Kept as lines of key=value in a small file in the data folder, so they survive a restart.
    public static class PlayerPrefs
    {
        private static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        private static Dictionary<string, string> read()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            return prefs;
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = read();
            prefs[key] = value.ToString();
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in prefs)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(file, lines);
        }
    }

    public class GUIStyleState
    {
        public Color textColor = new Color(0, 0, 0, 1);
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    // Labels are kept as text for the frame they are drawn in (Host.Labels).
    public static class GUI
    {
        public static Matrix4x4 matrix;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Host.Labels.Add(text);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WWWForm
    {
        internal Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        public void AddField(string fieldName, int value) { fields[fieldName] = value.ToString(); }
    }

    // The request is made when the WWW is created (http, or file:// for local images), so it is done at once.
    public class WWW
    {
        private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        private byte[] bytes = new byte[0];
        public string text = "";
        public string error;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                }
                else
                {
                    HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (form != null)
                    {
                        request.Content = new FormUrlEncodedContent(form.fields);
                    }
                    HttpResponseMessage response = client.Send(request);
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                text = System.Text.Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        // A PNG's size is read from its header; anything else gives no texture.
        public Texture2D texture
        {
            get
            {
                if (error != null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G')
                {
                    return null;
                }
                return new Texture2D(bytes[18] << 8 | bytes[19], bytes[22] << 8 | bytes[23]);
            }
        }
    }
}
