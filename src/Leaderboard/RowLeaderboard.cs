/*
 * Holds the three text cells that Leaderboard fills in for one ranking row.
 */
using UnityEngine;
using UnityEngine.UI;

public class RowLeaderboard : MonoBehaviour
{

    public Text Position;
    public Text Name;
    public Text Score;

}
