/*
 * Saves and loads objects as BinaryFormatter files in Application.persistentDataPath and logs
 * through Unity's Debug. Writes are chained as background tasks, so FileExists, LoadFile and
 * SaveFileSync first wait for every queued write, and reads see earlier saves. Also builds a
 * profile picture query and reads the url from its JSON answer.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using MiniJSON;
using UnityEngine;

public static class Util
{
    private static Task writing = Task.CompletedTask;

    public static bool FileExists(string fileName)
    {
        writing.Wait();
        return File.Exists(path(fileName));
    }

    public static object LoadFile(string fileName)
    {
        writing.Wait();
        using (FileStream stream = File.OpenRead(path(fileName)))
        {
            return new BinaryFormatter().Deserialize(stream);
        }
    }

    // The data is taken as it stands now and written in the background, one file after another.
    public static void SaveFile(string fileName, object data)
    {
        string file = path(fileName);
        byte[] bytes = serialize(data);
        // The data is serialized here on the caller's thread, so later changes to it do not reach
        // the file; only the disk write waits its turn.
        writing = writing.ContinueWith(t => File.WriteAllBytes(file, bytes));
    }

    public static void SaveFileSync(string fileName, object data)
    {
        writing.Wait();
        File.WriteAllBytes(path(fileName), serialize(data));
    }

    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    public static string GetPictureURL(string facebookID, int width, int height)
    {
        // For example, GetPictureURL("123", 50, 50) gives
        // "123/picture?type=square&width=50&height=50&redirect=false".
        return facebookID + "/picture?type=square&width=" + width + "&height=" + height + "&redirect=false";
    }

    public static string DeserializePictureURLString(string response)
    {
        Dictionary<string, object> answer = (Dictionary<string, object>)Json.Deserialize(response);
        // Expects an answer shaped like {"data": {"url": ...}}.
        return (string)((Dictionary<string, object>)answer["data"])["url"];
    }

    private static string path(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    private static byte[] serialize(object data)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            new BinaryFormatter().Serialize(stream, data);
            return stream.ToArray();
        }
    }
}
