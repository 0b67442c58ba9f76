/*
 * Shows or hides the missions panel, publishing LoadMissions each time before it becomes visible.
 */
using LordeVo;
using UnityEngine;

public class MissionButton : MonoBehaviour
{

    public GameObject MissionPanel;
     

    public void ShowMissionPanel()
    {
        EventManager.Publish(Events.LoadMissions);
        MissionPanel.SetActive(true);
    }

    public void HideMissionPanel()
    {
        MissionPanel.SetActive(false);
    }
}
