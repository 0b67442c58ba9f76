/*
 * Checks PlayerDataManager.Score on each HasNewScore event and completes at 4000 or more. The
 * description caps the score at 4000, so 2500 shows 1500 remaining and 5000 shows 0.
 */
using System;
using LordeVo;
[Serializable]
public class Make4000Points : Mission
{
    public override void Initialize()
    {
        base.Initialize();
        Text = "Make 4000 points on any mode";
        AddEvent(Events.HasNewScore, em =>
        {
            if (PlayerDataManager.Instance.Score >= 4000)
            {
                Complete();
            }
        });
    }

    public override string FullDescription()
    {
        return Text + ". " + (4000 - (PlayerDataManager.Instance.Score > 4000 ? 4000 : PlayerDataManager.Instance.Score)) + " points remaining";
    }
}
