/*
 * Shows a rewarded ad through the advertising library and reports the outcome: success when the ad
 * completes, otherwise failed with the given placement and "skipped"; either callback may be null.
 */
using System;
using EasyMobile;
using UnityEngine;

/// <summary>
/// 激励视频广告
/// </summary>
public class ADMgr : MonoBehaviour
{
    public static ADMgr Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowReward(Action success, Action<string, string> failed, string placement, bool x = false)
    {
        Advertising.ShowRewardedAd(completed =>
        {
            if (completed)
            {
                if (success != null)
                {
                    success();
                }
            }
            else if (failed != null)
            {
                failed(placement, "skipped");
            }
        });
    }
}
