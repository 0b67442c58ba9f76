/// <summary>
/// One leaderboard row: its position, the player's name and the score.
/// </summary>
public class ScoreData
{
    public int Position;
    public string Name;
    public int Score;
}
