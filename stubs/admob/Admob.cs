// Stand-in for the AdMob plug-in (an ad service): no network; an interstitial is "ready" once loaded.
using System;

namespace admob
{
    public class Admob
    {
        private static Admob instance;
        private bool ready;

        public static Admob Instance() => instance ?? (instance = new Admob());

        public bool isInterstitialReady() => ready;

        public void loadInterstitial()
        {
            ready = true;
        }

        public void showInterstitial()
        {
            Console.WriteLine("(ad stand-in) an interstitial was shown");
            ready = false;
        }
    }
}
