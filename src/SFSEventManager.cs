/*
 * Static event hub keyed by string names, backed by an SFSEventManager component on the
 * SfsConnector held by Overlord. The first access to Instance fetches that component and runs
 * Init, which creates the name-to-event dictionary. AddEventListener creates an event per name on
 * demand; TriggerEvent logs each command and invokes that name's listeners with the payload,
 * ignoring names nobody listens to. RemoveEventListener does nothing while the instance has never
 * been resolved, so it never triggers the lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SFSEventManager : MonoBehaviour
{
    /// <summary>
    /// A concrete subclass lets UnityEvent&lt;object&gt; be serialized by Unity.
    /// </summary>
    [System.Serializable]
    public class SFSEvent : UnityEvent<object> { }

    /// <summary>
    /// Event names used as dictionary keys.
    /// </summary>
    public const string MSG_CHAT = "MSG_CHAT";
    public const string MSG_SWITCH_SPECT = "MSG_SWITCH_SPECT";
    public const string MSG_ITEM_SELECT = "MSG_ITEM_SELECT";
    public const string MSG_INGAME_CHEEV = "MSG_INGAME_CHEEV";

    Dictionary<string, SFSEvent> _eventDictionary;

    private static SFSEventManager _sfsEventManager;

    public static SFSEventManager Instance
    {
        get
        {
            // Unity's object check, so a destroyed component also counts as missing and is looked
            // up again.
            if (!_sfsEventManager)
            {
                _sfsEventManager = Overlord.Instance.SfsConnector.GetComponent<SFSEventManager>();

                if (!_sfsEventManager)
                {
                    Util.Log("There needs to be an active SFSEventManager script on a GameObject in your scene.");
                }
                else
                {
                    _sfsEventManager.Init();
                }
            }
            return _sfsEventManager;
        }

        set
        {
            _sfsEventManager = value;
        }
    }

    void Init()
    {
        if (_eventDictionary == null)
        {
            _eventDictionary = new Dictionary<string, SFSEvent>();
        }
    }

    public static void AddEventListener(string eventName, UnityAction<object> listener)
    {
        SFSEvent thisEvent = null;

        // The first listener for a name creates that name's event; later ones join it.
        if (Instance._eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new SFSEvent();
            thisEvent.AddListener(listener);
            Instance._eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void RemoveEventListener(string eventName, UnityAction<object> listener)
    {
        if (_sfsEventManager == null) return;

        SFSEvent thisEvent = null;

        if (Instance._eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public static void TriggerEvent(string command, object payload)
    {
        SFSEvent thisEvent = null;

        Util.Log("SFS EVENT DISPATCHER - " + command, Color.yellow);

        // Names with no listeners are logged and otherwise ignored.
        if (Instance._eventDictionary.TryGetValue(command, out thisEvent))
        {
            thisEvent.Invoke(payload);
        }
    }
}
