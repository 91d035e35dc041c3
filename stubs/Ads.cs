// Stand-in for the ad and store-link services: no ad is shown and no store is opened, each call
// only logs itself.
using UnityEngine;

public class AdCallingHelper
{
    public static AdCallingHelper AdCallingHelper_ins = new AdCallingHelper();

    public void HideBigBanner()
    {
        Debug.Log("Ads: HideBigBanner");
    }
}

public class AdLoadWarning
{
    public static AdLoadWarning Instance = new AdLoadWarning();

    public void CallAdWarning(AdsMainManagerController.AdType type)
    {
        Debug.Log("Ads: CallAdWarning " + type);
    }
}

public class AdsMainManagerController
{
    public enum AdType
    {
        SELECTION,
        GP,
        EXIT
    }

    public static AdsMainManagerController instance = new AdsMainManagerController();

    public void Load_Banner_Ad()
    {
        Debug.Log("Ads: Load_Banner_Ad");
    }
}

public class AdsManagerMainMenu
{
    public static AdsManagerMainMenu instance = new AdsManagerMainMenu();

    public void request_smart_banner()
    {
        Debug.Log("Ads: request_smart_banner");
    }
}

namespace AdmobContoller
{
    public static class AGameUtils
    {
        public static void rateUsLink()
        {
            Debug.Log("Store: rateUsLink");
        }

        public static void moreAppsLink()
        {
            Debug.Log("Store: moreAppsLink");
        }
    }
}
