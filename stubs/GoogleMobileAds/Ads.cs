// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): an ad service that shows nothing and prints what it would do.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class BannerView
    {
        readonly string adUnitId;
        bool loaded, destroyed, shown;

        /// <summary>The position is the plugin's AdPosition.</summary>
        public BannerView(string adUnitId, AdSize adSize, Enum position)
        {
            this.adUnitId = adUnitId;
            Console.WriteLine("Ad: banner " + adUnitId + " created, " + adSize.Width + "x" + adSize.Height + " at " + position);
        }

        /// <summary>
        /// Loads at once and the banner stays hidden until Show; the plugin loads over the network
        /// and displays a banner by itself once it has loaded.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = !destroyed; }

        public void Show()
        {
            if (!loaded || shown) return;
            shown = true;
            Console.WriteLine("Ad: banner " + adUnitId + " shown");
        }

        public void Hide()
        {
            if (!shown) return;
            shown = false;
            Console.WriteLine("Ad: banner " + adUnitId + " hidden");
        }

        public void Destroy() { Hide(); destroyed = true; loaded = false; }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        /// <summary>
        /// Loads at once; with the plugin, IsLoaded stays false until the network load succeeds.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = !destroyed; }

        public bool IsLoaded() { return loaded; }

        /// <summary>A loaded interstitial is used up by showing it.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Ad: interstitial " + adUnitId + " shown");
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
            Console.WriteLine("Ad: interstitial " + adUnitId + " destroyed");
        }
    }
}
