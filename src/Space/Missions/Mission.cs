/*
 * Base for a mission that counts game events. Events are registered through AddEvent,
 * EnableOnEvent and DisableOnEvent; each one runs only while the mission is enabled and not
 * completed, and is followed by MISSION_UPDATED. Text and completed are serialized. Initialize
 * rebuilds the enabled flag and the subscription list, and it must run before any of these calls
 * or RemoveEvents, because events is null until then.
 */
using System;
using System.Collections.Generic;
using LordeVo;
using UniRx;

[Serializable]
public class Mission
{
    public string Text;
    private bool completed;

    [NonSerialized]
    private bool enabled;
    [NonSerialized]
    private List<IDisposable> events;

    public virtual void Initialize()
    {
        enabled = true;
        events = new List<IDisposable>();
    }

    public virtual string FullDescription()
    {
        return Text;
    }

    public bool IsCompleted()
    {
        return completed;
    }

    public void Complete()
    {
        completed = true;
        EventManager.Publish(MissionEvent.MISSION_COMPLETED, new MissionEventMessage(Text));
    }

    public void RemoveEvents()
    {
        events.ForEach(e => e.Dispose());
        events.Clear();
    }

    protected void AddEvent(object eventName, Action<EventMessage> action)
    {
        events.Add(EventManager.GetObservable(eventName).Subscribe(em =>
        {
            if (enabled && !completed)
            {
                action(em);
                EventManager.Publish(MissionEvent.MISSION_UPDATED);
            }
        }));
    }

    protected void EnableOnEvent(object eventName)
    {
        // The mission starts disabled, so counting begins only once that event arrives.
        enabled = false;
        events.Add(EventManager.GetObservable(eventName).Subscribe(em => enabled = true));
    }

    protected void DisableOnEvent(object eventName)
    {
        events.Add(EventManager.GetObservable(eventName).Subscribe(em => enabled = false));
    }
}
