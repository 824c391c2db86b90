/*
 * Plays a rewarded video ad on request and, when it is watched to the end, calls Restart on the
 * LimitMode component found by the LimitMode tag, so the timed round can go on; a skipped or
 * failed ad only logs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsLimit : MonoBehaviour
{
    private LimitMode limitMode;

    // Start is called before the first frame update
    void Start () {
        limitMode = GameObject.FindGameObjectWithTag ("LimitMode").GetComponent<LimitMode> ();
    }

    public void ShowRewardedAd () {
        // If the ad is not ready, nothing is shown and no callback runs.
        if (Advertisement.IsReady ("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show ("rewardedVideo", options);
        }
    }

    private void HandleShowResult (ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                limitMode.Restart ();
                break;
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
        }
    }
}
