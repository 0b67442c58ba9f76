/*
 * Shows the three current missions' descriptions and completion marks, redrawing whenever the
 * mission list changes or a mission is updated. It reads MissionManager.Instance and draws nothing
 * if there is none.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using LordeVo;
using UniRx;

public class MissionUI : MonoBehaviour
{
    public Text MissionText1;
    public Text MissionText2;
    public Text MissionText3;

    public Image MissionImage1;
    public Image MissionImage2;
    public Image MissionImage3;

    private List<Mission> currentMissions;

    private System.IDisposable eventMissionListChanged;
    private System.IDisposable eventMissionUpdated; 

    void Start()
    {
        eventMissionListChanged = EventManager.GetObservable(MissionEvent.MISSION_LIST_CHANGED).Subscribe(MissionUpdated);
        eventMissionUpdated = EventManager.GetObservable(MissionEvent.MISSION_UPDATED).Subscribe(MissionUpdated);
        PopulateMissions();
    }

    void OnDestroy()
    {
        eventMissionListChanged.Dispose();
        eventMissionUpdated.Dispose();
    }

    /// <summary>
    /// Both subscribed events lead here, and each one fully redraws all three entries.
    /// </summary>
    void MissionUpdated(EventMessage message) {
        PopulateMissions();
    }


    void PopulateMissions() {

        // Without a manager the existing texts stay as they are.
        if (MissionManager.Instance == null)
            return;

        // The list must hold at least three missions, since indices 0 to 2 are read directly.
        currentMissions = MissionManager.Instance.CurrentMissions;

        MissionText1.text = currentMissions[0].FullDescription();
        MissionText2.text = currentMissions[1].FullDescription();
        MissionText3.text = currentMissions[2].FullDescription();

        // Each completion image is shown only while its mission reports completed.
        MissionImage1.gameObject.SetActive(currentMissions[0].IsCompleted());
        MissionImage2.gameObject.SetActive(currentMissions[1].IsCompleted());
        MissionImage3.gameObject.SetActive(currentMissions[2].IsCompleted());
    }
}
