using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public static UnityAds instance;
    public bool IsReward;
    public int reward;

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Only a video that the player chose to watch, and watched to its end, pays. Throwing is
    /// enabled again as after an interstitial.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished && IsReward)
        {
            playerManager.instance.increaseMoney(reward);
        }
        IsReward = false;
        if (BubbleMaker.instance != null)
        {
            StartCoroutine(BubbleMaker.instance.enablethrowing(0.2f));
        }
    }
}
