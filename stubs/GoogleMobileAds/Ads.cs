// stand-in for the Google Mobile Ads plug-in, an ad service that is not rebuilt: an ad loads blank at once,
// and showing, hiding and destroying only set the view's state and log a line
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }

    public enum Gender { Male }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        // "hidden", "shown" or "destroyed"; a destroyed view stays destroyed
        public string state = "hidden";

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); }

        public void Show() { set("shown"); }
        public void Hide() { set("hidden"); }
        public void Destroy() { set("destroyed"); }

        void set(string next)
        {
            if (state != "destroyed") state = next;
            Debug.Log("BannerView: " + state);
        }
    }

    public class InterstitialAd
    {
        // "new", "loaded", "shown" or "destroyed"
        public string state = "new";

        public event EventHandler<EventArgs> AdLoaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            state = "loaded";
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return state == "loaded"; }

        public void Show()
        {
            state = "shown";
            Debug.Log("InterstitialAd: shown");
        }

        public void Destroy() { state = "destroyed"; }
    }
}
