// Stand-in for AdMob (GoogleMobileAds.Api and the Area730 AdmobManager script): banners and interstitials are always
// loaded at once and show nothing; the line printed says what would show.
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString() { return name; }
    }
}

namespace Area730.Admob
{
    public class AdmobManager : MonoBehaviour
    {
        bool interstitial_loaded;

        public void RequestBanner(AdPosition position, AdSize size)
        {
            Host.Log("ad: AdMob banner " + size + " would show at " + position);
        }

        public void RequestInterstitial()
        {
            interstitial_loaded = true;
        }

        public void ShowInterstitial()
        {
            if (!interstitial_loaded) return;
            interstitial_loaded = false;
            Host.Log("ad: AdMob interstitial would show");
        }
    }
}
