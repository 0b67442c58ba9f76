/*
 * Checks PlayerDataManager.Score on each HasNewScore event and completes at 1000 or more. The
 * description caps the score at 1000, so 700 shows 300 remaining and 1500 shows 0.
 */
using System;
[Serializable]
public class Make1000Points : Mission
{

    public override void Initialize()
    {
        base.Initialize();
        Text = "Make 1000 points on any mode";
        AddEvent(Events.HasNewScore, em =>
        {

            if (PlayerDataManager.Instance.Score >= 1000)
            {
                Complete();
            }
        });
    }

    public override string FullDescription()
    {
        return Text + ". " + (1000 - (PlayerDataManager.Instance.Score > 1000 ? 1000 : PlayerDataManager.Instance.Score)) + " points remaining";
    }
}
