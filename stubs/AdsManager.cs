// Stand-in for the game's ad service (not a part of this project): it exists before any scene's
// Awake, shows no ad and prints one line for each one asked for.
using System;

public class AdsManager
{
    public static AdsManager instance = new AdsManager();

    public void ShowBanner() => Console.WriteLine("[ad] banner");

    public void ShowAd() => Console.WriteLine("[ad] interstitial");

    public void ShowUnityAd() => Console.WriteLine("[ad] unity video");
}
