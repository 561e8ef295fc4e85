// Stand-in for the TGSDK ad service, not rebuilt: it serves one ad, shows it at once and
// closes it, as nobody watches it here, and prints what it does.
using System;

namespace Together;

public enum TGPayingUser { TGMediumPaymentUser }

public static class TGSDK
{
    public static Action<string> SDKInitFinishedCallback, AwardVideoLoadedCallback;
    public static Action<string, string> AdShowSuccessCallback, AdClickCallback;
    public static Action<string, string, string> AdShowFailedCallback;
    public static Action<string, string, bool> AdCloseCallback;
    static bool initialized, loaded;
    static string consent = "", ageRestricted = "";

    public static void SetDebugModel(bool debug) { }

    public static void Initialize(string appId)
    {
        Console.WriteLine("TGSDK initialized " + appId);
        initialized = true;
        SDKInitFinishedCallback?.Invoke("");
    }

    public static void TagPayingUser(TGPayingUser user, string currency, float currentAmount, float totalAmount) => Console.WriteLine("TGSDK paying user " + user);

    public static string GetUserGDPRConsentStatus() => consent;

    public static void SetUserGDPRConsentStatus(string status) => consent = status;

    public static string GetIsAgeRestrictedUser() => ageRestricted;

    public static void SetIsAgeRestrictedUser(string status) => ageRestricted = status;

    public static void PreloadAd()
    {
        loaded = initialized;
        Console.WriteLine("TGSDK ad loaded " + loaded);
        if (loaded)
        {
            AwardVideoLoadedCallback?.Invoke("");
        }
    }

    public static bool CouldShowAd(string scene) => initialized && loaded;

    public static void ShowAd(string scene)
    {
        if (!CouldShowAd(scene))
        {
            AdShowFailedCallback?.Invoke(scene, "", "no ad");
            return;
        }
        Console.WriteLine("TGSDK ad shown " + scene);
        AdShowSuccessCallback?.Invoke(scene, "");
        Console.WriteLine("TGSDK ad closed " + scene);
        AdCloseCallback?.Invoke(scene, "", false);
    }
}
