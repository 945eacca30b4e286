// Stand-in for the ad network's plug-in, which can't run here: an interstitial request only prints.
using System;

public class AdMob
{
	public void RequestInterstitial() { Console.WriteLine("interstitial requested"); }
}
