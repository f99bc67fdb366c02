using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Persistent singleton that shows Unity Ads: the rewarded ad on a continue and the video ad
/// every third round. Nothing shows when ads are off.
/// </summary>
public class AdController : MonoBehaviour
{
    public static AdController instance;

    private readonly string GAME_ID = "UNITY_ADS_GAME_ID_PLACEHOLDER";
    private readonly string PLACEMENT_VIDEO = "video";
    private readonly string PLACEMENT_REWARDED = "rewardedVideo";
    private int _Rounds;

    /// <summary>
    /// The first instance initializes the ads and survives scene loads; any later copy destroys
    /// itself.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            Advertisement.Initialize(GAME_ID, false);
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlayRewardAD()
    {
        ShowAD(PLACEMENT_REWARDED);
    }

    /// <summary>
    /// Counts a round (retry or back to the menu); every third one shows the video ad. Rounds are
    /// counted even with ads off.
    /// </summary>
    public void VideoADCount()
    {
        _Rounds++;

        if (_Rounds % 3 == 0)
        {
            ShowAD(PLACEMENT_VIDEO);
        }
    }

    private void ShowAD(string placement)
    {
        if (PlayerMainInfo.IsAds && Advertisement.IsReady(placement))
        {
            Advertisement.Show(placement);
        }
    }
}
