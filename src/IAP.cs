/*
 * Forwards purchases to the Android activity: Pay stores the callbacks, then calls the activity's
 * unityPayForProduct with the product id. PaySuccess and PayFailed each run their stored callback
 * if one is set, ignoring the message. A new Pay replaces the callbacks of any purchase still
 * pending.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 应用内付费
/// </summary>
public class IAP : MonoBehaviour
{
    public static IAP Instance;

    public Action success;
    public Action failed;

    private void Awake()
    {
        Instance = this;
    }

    public void Pay(string productId, Action _success, Action _failed)
    {
        this.success = _success;
        this.failed = _failed;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        //调用内部unityPayForProduct方法,将productId(商品Id)传过去

        jo.Call("unityPayForProduct", productId);
    }

    public void PaySuccess(string msg)
    {
        if (success != null)
        {
            success.Invoke();
        }
    }
    public void PayFailed(string msg)
    {
        if (failed != null)
        {
            failed.Invoke();
        }
    }
}
