/// <summary>
/// What the server returns for a saved score: its id and name.
/// </summary>
public class ScoreEventData
{
    public string Id;
    public string Name;
}
