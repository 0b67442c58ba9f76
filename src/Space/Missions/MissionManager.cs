/*
 * Keeps the current group of three missions and saves it to missions.dat, moving on to the next
 * group when every mission in the current one is completed. The first instance to wake becomes
 * Instance and survives level loads; any later instance destroys itself. Every MISSION_UPDATED
 * saves the data, and every MISSION_COMPLETED checks whether the group is done.
 */
using System;
using System.Collections.Generic;
using LordeVo;
using UniRx;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    [Serializable]
    private class MissionData
    {
        public int Group;
        public List<Mission> Missions;
    }

    public static MissionManager Instance;

    private const string fileName = "missions.dat";
    private MissionData data;
    private IDisposable eventMissionUpdated;
    private IDisposable eventMissionCompleted;

    public List<Mission> CurrentMissions
    {
        get { return data.Missions; }
    }

    // The missions, easiest first, three at a time.
    private static List<Mission>[] createGroups()
    {
        return new List<Mission>[]
        {
            new List<Mission> { new StartNormalMode(), new StartEndlessMode(), new Die5Times() },
            new List<Mission> { new Kill20AliensOnNormalMode(), new Kill20AliensOnEndlessMode(), new Make1000Points() },
            new List<Mission> { new Kill50Aliens(), new PassStage5OnNormal(), new InviteAFrindeOnFacebook() },
            new List<Mission> { new Kill50AliensOnNormal(), new Kill50AliensOnEndless(), new PostRecordOnFacebook() },
            new List<Mission> { new Kill200Aliens(), new Make4000Points(), new PassStage10OnNormal() },
        };
    }

    void Awake()
    {
        if (MissionManager.Instance == null)
        {
            MissionManager.Instance = this;
            DontDestroyOnLoad(gameObject);

            if (Util.FileExists(fileName))
            {
                data = (MissionData)Util.LoadFile(fileName);
            }
            else
            {
                data = new MissionData();
                data.Missions = createGroups()[0];
            }
            // Loaded missions need Initialize as well, because their NonSerialized enabled flag
            // and event list are not restored from the file.
            data.Missions.ForEach(m => m.Initialize());

            eventMissionUpdated = EventManager.GetObservable(MissionEvent.MISSION_UPDATED).Subscribe(em => Util.SaveFile(fileName, data));
            eventMissionCompleted = EventManager.GetObservable(MissionEvent.MISSION_COMPLETED).Subscribe(OnMissionCompleted);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        // Null only for a duplicate that destroyed itself, because only the kept instance
        // subscribes.
        if (eventMissionUpdated == null)
        {
            return;
        }

        eventMissionUpdated.Dispose();
        eventMissionCompleted.Dispose();
        data.Missions.ForEach(m => m.RemoveEvents());
    }

    private void OnMissionCompleted(EventMessage message)
    {
        List<Mission>[] groups = createGroups();
        // With five groups, Group 4 gives 4 + 1 >= 5, so the last group never advances; in any
        // other group, every mission must be completed first.
        if (data.Group + 1 >= groups.Length || !data.Missions.TrueForAll(m => m.IsCompleted()))
        {
            return;
        }

        // The finished missions' subscriptions are dropped before the new group replaces them.
        data.Missions.ForEach(m => m.RemoveEvents());
        data.Group++;
        data.Missions = groups[data.Group];
        data.Missions.ForEach(m => m.Initialize());
        Util.SaveFile(fileName, data);

        EventManager.Publish(Events.MissionGroupIncresead);
        EventManager.Publish(MissionEvent.MISSION_LIST_CHANGED);
    }
}
