/*
 * Sets up the TGSDK advertising SDK in Awake. Once initialisation succeeds it logs and sets the
 * consent and age flags. Start preloads an ad and registers ShowAd as GameManager's
 * LoadMackCallBack, which GameManager calls after its scene-change fade. Closing or clicking the
 * ad then loads the next scene through GameManager.
 */
using UnityEngine;
using Together;
public class ADControl : MonoBehaviour
{

    void Awake()
    {
        // Debug mode is turned off before anything else is set up.
        TGSDK.SetDebugModel(false);

        //设置SDK初始化成功的回调
        TGSDK.SDKInitFinishedCallback = (string msg) => {
            //tags paying user
            TGSDK.TagPayingUser(TGPayingUser.TGMediumPaymentUser, "CNY", 0.0f, 0.0f);
            //GDPR test method
            Debug.Log("TGSDK GetUserGDPRConsentStatus = " + TGSDK.GetUserGDPRConsentStatus());
            // Consent is set to "yes" after the previous status is logged, inside the callback
            // that fires only on successful initialisation.
            TGSDK.SetUserGDPRConsentStatus("yes");

            //COPPA test method
            Debug.Log("TGSDK GetIsAgeRestrictedUser = " + TGSDK.GetIsAgeRestrictedUser());
            TGSDK.SetIsAgeRestrictedUser("no");
        };

        //初始化TGSDK
        TGSDK.Initialize("YOUR_TGSDK_APP_ID");


    }


    //TGSDK的使用在这里为例，可以根据实际需求调用
    void Start()
    {
        //预加载共游广告位
        PreloadAd();
        // Assignment replaces any callback registered earlier.
        MonoSingleton<GameManager>.Instance.LoadMackCallBack = ShowAd;

    }

    void ShowAd()
    {
        string testKey = "YOUR_AD_SCENE_ID";

        // The same scene key is used for the readiness check and for showing the ad.
        if (TGSDK.CouldShowAd(testKey))
        {
            TGSDK.ShowAd(testKey);
        }
    }

    /// <summary>
    /// 游戏开始时预加载一次广告，在replay的重新开始时再调用一次
    /// 预加载广告的回调设置
    /// </summary>
    void PreloadAd()
    {
        // ad load success callback
        TGSDK.AwardVideoLoadedCallback = (string msg) => {
        };
        // ad show success callback
        TGSDK.AdShowSuccessCallback = (string scene, string msg) => {
        };
        // ad show failed callback
        TGSDK.AdShowFailedCallback = (string scene, string msg, string err) => {
        };
        // ad close callback
        TGSDK.AdCloseCallback = (string scene, string msg, bool award) => {
            // Both closing and clicking the ad advance the scene; the award flag is not read.
            MonoSingleton<GameManager>.Instance.LoadNextScene();

        };
        // ad click callback
        TGSDK.AdClickCallback = (string scene, string msg) => {
            MonoSingleton<GameManager>.Instance.LoadNextScene();
        };

        // The callbacks are set first so that events from this load reach them.
        TGSDK.PreloadAd();
    }
}
