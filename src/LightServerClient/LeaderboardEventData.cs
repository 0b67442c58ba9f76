/*
 * Payload of LOAD_LEADERBOARD_SUCCESS: the parsed leaderboard rows, in server order.
 */
using System.Collections.Generic;

public class LeaderboardEventData
{
    public List<ScoreData> ScoreList;
}
