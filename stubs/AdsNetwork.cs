// Stand-in for the ad service: it only prints that the network's ad is shown.
using System;

public static class AdsNetwork
{
    public static void ShowNonIncentiveAd(string network, bool flag1, bool flag2, bool flag3, bool flag4, bool flag5) =>
        Console.WriteLine("ad: " + network);
}
