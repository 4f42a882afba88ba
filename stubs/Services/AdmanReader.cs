// Stand-in for the ad service: the ad networks an interstitial can be asked from.
public static class AdmanReader
{
    public enum networks
    {
        adsKraken
    }
}
