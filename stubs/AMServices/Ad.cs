// Stand-in for the ad service: no ads are shown; Raise stands for a banner clicked or an interstitial shown.
using System;

namespace AMEvents
{
    public static class Ad
    {
        public static class Banner
        {
            public static event Action Click;

            public static void RaiseClick() => Click?.Invoke();
        }

        public static class Interstitial
        {
            public static event Action Impression;

            public static void RaiseImpression() => Impression?.Invoke();
        }
    }
}
