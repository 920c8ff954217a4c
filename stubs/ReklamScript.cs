// Stand-in for the interstitial ad helper ReklamScript, whose ad service can't be reached here:
// it writes that an interstitial is shown.
using System;

public class ReklamScript
{
    public static void InsterstitialGoster() => Console.WriteLine("Interstitial shown");
}
