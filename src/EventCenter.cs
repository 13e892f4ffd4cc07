/*
 * Keeps one multicast delegate for each NotificationEventType in a static dictionary that is
 * shared by the whole program. AddListener and RemoveListener pass the callback on to Add and
 * Remove, which combine it with the stored delegate or take it out. Broadcast looks the delegate
 * up and calls it only if it is of the broadcast's own form, so listeners added as Action<int> are
 * not reached by Broadcast(eventType) or by Broadcast<string>.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Listeners by event type, each with no argument or with one typed argument. A broadcast that has
/// no listener of its form does nothing.
/// </summary>
public static class EventCenter
{
    private static Dictionary<NotificationEventType, Delegate> listeners = new Dictionary<NotificationEventType, Delegate>();

    public static void AddListener(NotificationEventType eventType, Action callBack)
    {
        Add(eventType, callBack);
    }

    public static void AddListener<T>(NotificationEventType eventType, Action<T> callBack)
    {
        Add(eventType, callBack);
    }

    public static void RemoveListener(NotificationEventType eventType, Action callBack)
    {
        Remove(eventType, callBack);
    }

    public static void RemoveListener<T>(NotificationEventType eventType, Action<T> callBack)
    {
        Remove(eventType, callBack);
    }

    public static void Broadcast(NotificationEventType eventType)
    {
        Delegate d;
        // Invoking the multicast delegate calls the listeners in the order they were added, and d
        // is a snapshot, so a listener that adds or removes a callback during the call changes
        // only later broadcasts.
        if (listeners.TryGetValue(eventType, out d) && d is Action)
        {
            ((Action)d)();
        }
    }

    public static void Broadcast<T>(NotificationEventType eventType, T arg)
    {
        Delegate d;
        if (listeners.TryGetValue(eventType, out d) && d is Action<T>)
        {
            ((Action<T>)d)(arg);
        }
    }

    private static void Add(NotificationEventType eventType, Delegate callBack)
    {
        Delegate d;
        listeners.TryGetValue(eventType, out d);
        // Combine with a null d gives callBack alone, and adding one callback twice makes it run
        // twice. Mixing Action and Action<T> on one event type makes Combine throw
        // ArgumentException.
        listeners[eventType] = Delegate.Combine(d, callBack);
    }

    private static void Remove(NotificationEventType eventType, Delegate callBack)
    {
        Delegate d;
        if (listeners.TryGetValue(eventType, out d))
        {
            // Remove takes out only the last matching entry, so a callback added twice still runs
            // once, and one never added leaves d as it was.
            d = Delegate.Remove(d, callBack);
            if (d == null)
            {
                listeners.Remove(eventType);
            }
            else
            {
                listeners[eventType] = d;
            }
        }
    }
}
