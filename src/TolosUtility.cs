/*
 * Static helpers: attaching callbacks to EventTrigger events, vibrating when settings allow it,
 * and calling a method on the current Android activity.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TolosUtility : MonoBehaviour
{
    public static void AddEventTriggerEvent(Component obj, EventTriggerType eventType, UnityAction<BaseEventData> callback)
    {
        // An existing entry for the same event type is reused, so repeated calls stack listeners
        // on one entry rather than adding more entries. An EventTrigger is added if the object has
        // none.
        EventTrigger.Entry entry = null;
        EventTrigger et = obj.GetComponent<EventTrigger>();
        if (et != null)
        {
            foreach (EventTrigger.Entry tempEntry in et.triggers)
            {
                if (tempEntry.eventID == eventType)
                {
                    entry = tempEntry;
                    break;
                }
            }
        }
        else
        {
            et = obj.gameObject.AddComponent<EventTrigger>();
        }

        if (entry == null)
        {
            entry = new EventTrigger.Entry();
            entry.eventID = eventType;
            entry.callback = new EventTrigger.TriggerEvent();
            et.triggers.Add(entry);
        }


        entry.callback.AddListener(callback);
    }

    public static void SendShakeEvent()
    {
        // Vibrates only while SettingPanel.instance.isShake is set.
        if (SettingPanel.instance.isShake) Handheld.Vibrate();
    }

    public static void SendMessageToAndroid(string methodName, string objectName)
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Calls the Java method named methodName on the current activity, with objectName as its
        // single string argument. The using declarations release both Java references when the
        // method returns.
        jo.Call(methodName, objectName);
    }
}
