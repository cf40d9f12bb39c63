// Stand-in for EasyMobile.Advertising (Easy Mobile ad service; a plain stand-in, no ad network here).
// No ad is ever loaded unless a test's own call to LoadRewardedAd loads one; showing a loaded rewarded
// ad raises RewardedAdCompleted once and unloads it.
using System;

namespace EasyMobile
{
    public static class Advertising
    {
        private static bool rewardedAdLoaded;

        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdSkipped;

        public static void LoadRewardedAd()
        {
            rewardedAdLoaded = true;
        }

        public static bool IsInterstitialAdReady()
        {
            return false;
        }

        public static void ShowInterstitialAd()
        {
        }

        public static bool IsRewardedAdReady()
        {
            return rewardedAdLoaded;
        }

        public static void ShowRewardedAd()
        {
            if (!rewardedAdLoaded)
            {
                return;
            }
            rewardedAdLoaded = false;
            Console.WriteLine("[ad] rewarded ad shown");
            if (RewardedAdCompleted != null)
            {
                RewardedAdCompleted(RewardedAdNetwork.None, new AdLocation());
            }
        }
    }
}
