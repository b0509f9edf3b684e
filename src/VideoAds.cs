using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads: a finished ad earns Prices.VIDEO_REWARD coins
/// </summary>
public class VideoAds : MonoBehaviour
{
    public static VideoAds Instance;

    /// <summary>
    /// The result of the last ad
    /// </summary>
    public ShowResult Result;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(options);
    }

    void HandleShowResult(ShowResult result)
    {
        Result = result;
        if (result == ShowResult.Finished)
        {
            Bank.GetInstance().Deposit(Prices.VIDEO_REWARD);
        }
        MenuFlow.Instance.ShowGameOverMenuScreen();
    }
}
