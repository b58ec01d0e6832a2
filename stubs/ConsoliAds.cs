// Stand-in for the ConsoliAds ad service: it shows no ad, and writes one line of what was asked.
using System;

public class ConsoliAds {
	public static readonly ConsoliAds Instance = new();

	public void initialize(bool userConsent) { Console.WriteLine("ads initialised"); }
	public void ShowInterstitial(int scene) { Console.WriteLine("ad: interstitial " + scene); }
	public void ShowBanner(int scene) { Console.WriteLine("ad: banner " + scene); }
	public void HideBanner() { Console.WriteLine("ad: banner hidden"); }
}
