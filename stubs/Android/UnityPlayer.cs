// Stand-in for the Java side of Unity's Android player (com.unity3d.player.UnityPlayer: currentActivity and
// UnitySendMessage) and for the game's billing activity (unityPayForProduct). Billing can't be had here, so every
// purchase answers unpaid (PayFailed to the GameObject "IAP"); only a test, setting UnityPlayerActivity.paid in its
// own code, makes it answer PaySuccess.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        // Java -> Unity message: calls the method on the named GameObject, as Unity's UnitySendMessage does.
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(gameObjectName);
            if (go != null)
            {
                go.SendMessage(methodName, message);
            }
        }
    }

    public class UnityPlayerActivity
    {
        // Test hook: false (unpaid) unless a test sets it.
        public static bool paid;

        public void unityPayForProduct(string productId)
        {
            UnityPlayer.UnitySendMessage("IAP", paid ? "PaySuccess" : "PayFailed", productId);
        }
    }
}
