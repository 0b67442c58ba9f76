/*
 * Subscribes in Awake to MISSION_COMPLETED. Each event copies the message's Text into the child
 * Text and fires the MissionCompleted animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using LordeVo;
using UniRx;

public class MissionCompletedUI : MonoBehaviour
{

    private System.IDisposable eventMissionCompleted;  

    void Awake()
    {
        eventMissionCompleted = EventManager.GetObservable(MissionEvent.MISSION_COMPLETED).Subscribe(MissionCompleted);
    }

    void OnDestroy() {
        eventMissionCompleted.Dispose();
    }

    void MissionCompleted(EventMessage message)
    {
        // The message must be a MissionEventMessage, or the cast throws.
        this.GetComponentInChildren<Text>().text = ((MissionEventMessage)message).Text;
        this.GetComponent<Animator>().SetTrigger("MissionCompleted");
    }
}
