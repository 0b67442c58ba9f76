// Stand-in for the banner ad service: no ad is shown; it keeps whether the banner would be,
// and says so in the log when that changes.
using UnityEngine;

public class AdsHelper
{
    private static AdsHelper instance;
    private bool shown;

    public static AdsHelper GetInstance()
    {
        if (instance == null)
        {
            instance = new AdsHelper();
        }
        return instance;
    }

    public void Show()
    {
        setShown(true);
    }

    public void Hide()
    {
        setShown(false);
    }

    private void setShown(bool show)
    {
        if (shown != show)
        {
            shown = show;
            Debug.Log(show ? "Banner shown" : "Banner hidden");
        }
    }
}
