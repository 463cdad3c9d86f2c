// Stand-in for the Android side of the Unity player (com.unity3d.player), which is a device and
// can't be had here: the current activity, and UnitySendMessage delivering to the named active
// object. Not Unity's code.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new UnityPlayerActivity();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            var target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(methodName, message);
        }
    }

    /// <summary>The game's activity: test prints what it got; test2 sends test2 with its argument back to AndroidInterface.</summary>
    public class UnityPlayerActivity
    {
        public void test(string message) => System.Console.WriteLine("[activity] test: " + message);

        public void test2(string message) => UnityPlayer.UnitySendMessage("AndroidInterface", "test2", message);
    }
}
