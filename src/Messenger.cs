using System;
using System.Collections.Generic;

/// <summary>
/// Internal messaging in a game
/// </summary>
public static class Messenger {
    #region Private variables.  Internal use only
    /// <summary>
    /// Each Messenger class keeps its own table, so names used here are separate from those of
    /// Messenger&lt;T&gt;, Messenger&lt;T, U&gt; and Messenger&lt;T, U, V&gt;. An event must be
    /// raised through the same class it was registered with.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    #endregion

    #region Public utility methods
    /// <summary>
    /// Begin listening for notifications that match eventType and calling
    /// the given call back handler when received.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void AddListener(string eventType, Callback handler) {
        lock (eventTable) {
            // The first listener for a name is combined onto a null entry, which yields just that
            // handler. Adding the same handler twice makes it run twice per Invoke.
            if (!eventTable.ContainsKey(eventType)) {
                // Create a new non-generic delegate
                eventTable.Add(eventType, null);
            }

            // Increase the invocation list by one
            eventTable[eventType] = (Callback)eventTable[eventType] +
                                    handler;
        }
    }

    /// <summary>
    /// Stop listening for notifications of the given type and remove
    /// the handler.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void RemoveListener(string eventType, Callback handler) {
        lock (eventTable) {
            if (eventTable.ContainsKey(eventType))
            {
                // Subtracting removes only the last matching occurrence of handler. A handler that
                // was never added leaves the list as it was.
                eventTable[eventType] = (Callback)eventTable[eventType] -
                                        handler;
                // When the last handler is gone the entry is dropped, so the table only holds
                // names that still have listeners.
                if (eventTable[eventType] == null)
                {
                    eventTable.Remove(eventType);
                }
            }
        }
    }

    /// <summary>
    /// Removes all listeners in the dictionary
    /// </summary>
    public static void RemoveAllListener() {
        // Clears only this non-generic table; listeners registered through the generic Messenger
        // classes are kept.
        eventTable.Clear();
    }

    /// <summary>
    /// Invites the given events, passing parameters on to the listeners.
    /// </summary>
    /// <param name="eventType"></param>
    public static void Invoke(string eventType) {
        Delegate d;
        // An unknown name is ignored, not an error. Handlers run synchronously on the caller's
        // thread in the order they were added, and an exception in one stops the ones after it.
        if (eventTable.TryGetValue(eventType, out d)) {
            Callback callback = (Callback)d;
            if (callback != null) {
                callback();
            }
        }
    }
    #endregion
}

//1 parameter
public static class Messenger<T> {
    #region Private variables.  Internal use only
    /// <summary>
    /// Every closed generic type has its own static table, so Messenger&lt;int&gt; and
    /// Messenger&lt;object&gt; never see each other's listeners, even under the same name.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    #endregion

    #region Public utility methods
    /// <summary>
    /// Begin listening for notifications that match eventType and calling
    /// the given call back handler when received.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void AddListener(string eventType, Callback<T> handler) {
        lock (eventTable) {
            // Same rules as the non-generic AddListener: the first handler replaces the null
            // entry, and a duplicate runs once per registration.
            if (!eventTable.ContainsKey(eventType)) {
                // Create a new non-generic delegate
                eventTable.Add(eventType, null);
            }

            // Increase the invocation list by one
            eventTable[eventType] = (Callback<T>)eventTable[eventType] +
                                    handler;
        }
    }

    /// <summary>
    /// Stop listening for notifications of the given type and remove
    /// the handler.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void RemoveListener(string eventType, Callback<T> handler) {
        lock (eventTable) {
            if (eventTable.ContainsKey(eventType)) {
                // Subtract one from the invocation list
                eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
                // An emptied entry is removed, so the name counts as unregistered afterwards.
                if (eventTable[eventType] == null) {
                    eventTable.Remove(eventType);
                }
            }
        }
    }

    /// <summary>
    /// Invites the given events, passing parameters on to the listeners.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="arg1"></param>
    public static void Invoke(string eventType, T arg1) {
        Delegate d;
        // A missing name is ignored; arg1 is passed unchanged to every handler in registration
        // order.
        if (eventTable.TryGetValue(eventType, out d)) {
            Callback<T> callback = (Callback<T>)d;
            if (callback != null) {
                callback(arg1);
            }
        }
    }
    #endregion
}

//2 parameters
public static class Messenger<T, U> {
    #region Private variables.  Internal use only
    /// <summary>
    /// Tables are per type pair, so Messenger&lt;int, string&gt; and Messenger&lt;string, int&gt;
    /// are separate.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    #endregion

    #region Public utility methods
    /// <summary>
    /// Begin listening for notifications that match eventType and calling
    /// the given call back handler when received.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void AddListener(string eventType, Callback<T, U> handler) {
        lock (eventTable) {
            if (!eventTable.ContainsKey(eventType)) {
                // Create a new non-generic delegate
                eventTable.Add(eventType, null);
            }

            // Increase the invocation list by one
            eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
        }
    }

    /// <summary>
    /// Stop listening for notifications of the given type and remove
    /// the handler.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void RemoveListener(string eventType, Callback<T, U> handler) {
        lock (eventTable) {
            if (eventTable.ContainsKey(eventType)) {
                // Subtract one from the invocation list
                eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
                // An emptied entry is removed, keeping only names that still have listeners.
                if (eventTable[eventType] == null) {
                    eventTable.Remove(eventType);
                }
            }
        }
    }

    /// <summary>
    /// Invites the given events, passing parameters on to the listeners.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    public static void Invoke(string eventType, T arg1, U arg2) {
        Delegate d;
        // A missing name is ignored; both arguments go to every handler in registration order.
        if (eventTable.TryGetValue(eventType, out d)) {
            Callback<T, U> callback = (Callback<T, U>)d;
            
            if (callback != null) {
                callback(arg1, arg2);
            }
        }
    }
    #endregion
}

// 3 parameters
public static class Messenger<T, U, V> {
    #region Private variables.  Internal use only
    /// <summary>
    /// A separate table for each type triple, independent of the other Messenger classes.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    #endregion

    #region Public utility methods
    /// <summary>
    /// Begin listening for notifications that match eventType and calling
    /// the given call back handler when received.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void AddListener(string eventType, Callback<T, U, V> handler) {
        lock (eventTable) {
            if (!eventTable.ContainsKey(eventType)) {
                // Create a new non-generic delegate
                eventTable.Add(eventType, null);
            }

            // Increase the invocation list by one
            eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler;
        }
    }

    /// <summary>
    /// Stop listening for notifications of the given type and remove
    /// the handler.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void RemoveListener(string eventType, Callback<T, U, V> handler) {
        lock (eventTable) {
            if (eventTable.ContainsKey(eventType)) {
                // Subtract one from the invocation list
                eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler;
                // An emptied entry is removed, keeping only names that still have listeners.
                if (eventTable[eventType] == null) {
                    eventTable.Remove(eventType);
                }
            }
        }
    }

    /// <summary>
    /// Invites the given events, passing parameters on to the listeners.
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <param name="arg3"></param>
    public static void Invoke(string eventType, T arg1, U arg2, V arg3) {
        Delegate d;
        // A missing name is ignored; handlers run synchronously in registration order.
        if (eventTable.TryGetValue(eventType, out d)) {
            Callback<T, U, V> callback = (Callback<T, U, V>)d;

            if (callback != null) {
                callback(arg1, arg2, arg3);
            }
        }
    }
    #endregion
}
