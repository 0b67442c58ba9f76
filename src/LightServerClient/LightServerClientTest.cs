/*
 * Button handler that replaces the current scene with the LeaderboardsTest scene when Test is
 * invoked.
 */
using UnityEngine;
using UnityEngine.UI;
using MiniJSON;

public class LightServerClientTest : MonoBehaviour
{

    public LightServerClientTest()
    {
    }

    public void Test()
    {
        Application.LoadLevel("LeaderboardsTest");
    }

}
