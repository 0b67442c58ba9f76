/*
 * Event payload that carries the text of a just-completed mission.
 */
using LordeVo;

public class MissionEventMessage : EventMessage
{
    private string text;

    public MissionEventMessage(string text)
    {
        this.text = text;
    }

    public string Text
    {
        get { return text; }
    }
}
