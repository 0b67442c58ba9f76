/*
 * Provides a process-wide publish/subscribe hub: GetObservable lazily creates one UniRx Subject
 * per key object, and Publish pushes an EventMessage into that subject. The dictionary is static,
 * so subjects and their subscribers outlive scene loads until each subscriber disposes its
 * subscription.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace LordeVo
{
    public class EventManager
    {
		static Dictionary<object, Subject<EventMessage>> observables = 
			new Dictionary<object, Subject<EventMessage>>();

		public static IObservable<EventMessage> GetObservable( object eventName){
			if(observables.ContainsKey(eventName)) {
				return observables[eventName];
			}
			else {
				var newObservable = new Subject<EventMessage>();
				observables.Add(eventName, newObservable);
				return newObservable;
			}
		}

		public static void Publish( object eventName) {
			Publish(eventName, new EventMessage());
		}

		/// <summary>
		/// Publishing to a key that nobody has requested through GetObservable does nothing, so the
		/// message is dropped rather than queued.
		/// </summary>
		public static void Publish(object eventName, EventMessage message) {
			if(observables.ContainsKey(eventName)) {
				observables[eventName].OnNext(message);
			}
		}
	}

    public class EventMessage
    {
        private object _eventSource;
        private object _eventData;

        public EventMessage()
        {}

        /// <summary>
        /// EventData can only be set here; EventSource stays null unless it is assigned afterwards.
        /// </summary>
        public EventMessage(object eventData)
        {
            _eventData = eventData;
        }

        public object EventData
        {
            get
            {
                return _eventData;
            }
        }

        public object EventSource
        {
            get
            {
                return _eventSource;
            }
            set
            {
                _eventSource = value;
            }
        }
    }
}
