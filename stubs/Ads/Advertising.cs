// Stand-in for the rewarded-video ad service (EasyMobile's Advertising) that ADMgr calls. No ads can be had here:
// a rewarded video counts as watched to its end, so ShowRewardedAd answers done(true) at once.
using System;

namespace EasyMobile
{
    public static class Advertising
    {
        public static void ShowRewardedAd(Action<bool> done)
        {
            if (done != null)
            {
                done(true);
            }
        }
    }
}
