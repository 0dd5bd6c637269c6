/*
 * Game-wide event hub. Listeners register for an event type T and Raise<T> delivers to the
 * listeners of exactly that T (the type argument, not the event's runtime type), in the order they
 * were added. A delegate is held once per type. A listener added while an event is being delivered
 * first hears the next Raise; one removed meanwhile hears nothing more. A listener added with once
 * is removed as it receives its first event.
 */
using System;
using System.Collections.Generic;

namespace PelviRio
{
    public class CitrusEventManager
    {
        public delegate void EventDelegate<T>(T e) where T : CitrusGameEvent;

        private static CitrusEventManager _instance;

        private readonly Dictionary<Type, List<Delegate>> _listeners = new Dictionary<Type, List<Delegate>>();
        private readonly HashSet<Delegate> _onceListeners = new HashSet<Delegate>();

        public static CitrusEventManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CitrusEventManager();
                }
                return _instance;
            }
        }

        public void AddListener<T>(EventDelegate<T> del, bool once = false) where T : CitrusGameEvent
        {
            List<Delegate> list;
            if (!_listeners.TryGetValue(typeof(T), out list))
            {
                list = new List<Delegate>();
                _listeners.Add(typeof(T), list);
            }
            if (list.Contains(del))
            {
                return;
            }
            list.Add(del);
            if (once)
            {
                _onceListeners.Add(del);
            }
        }

        public void RemoveListener<T>(EventDelegate<T> del) where T : CitrusGameEvent
        {
            List<Delegate> list;
            if (_listeners.TryGetValue(typeof(T), out list))
            {
                list.Remove(del);
            }
            _onceListeners.Remove(del);
        }

        public void Raise<T>(T e) where T : CitrusGameEvent
        {
            List<Delegate> list;
            if (!_listeners.TryGetValue(typeof(T), out list) || list.Count == 0)
            {
                return;
            }
            Delegate[] targets = list.ToArray();
            for (int i = 0; i < targets.Length; ++i)
            {
                if (!list.Contains(targets[i]))
                {
                    continue;
                }
                if (_onceListeners.Remove(targets[i]))
                {
                    list.Remove(targets[i]);
                }
                ((EventDelegate<T>)targets[i])(e);
            }
        }
    }
}
