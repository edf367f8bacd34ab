/*
 * Plays a rewarded video through Unity Ads and sends the outcome to the shared UI. A finished ad
 * triggers the reward path, a failed or unready ad shows the failure panel, and a skipped ad is
 * only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class AdManager : MonoBehaviour
{
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleShowResult runs later, when the ad closes, not during this call.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Manager.UI.AdFail(true);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Manager.UI.tyAd();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                //continue losing ammo
                break;
            case ShowResult.Failed:
                Manager.UI.AdFail(true);
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
