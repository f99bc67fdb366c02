using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Persistent singleton that wraps Play Games sign-in, leaderboard reads and writes, and
/// achievement reporting for the rest of the game.
/// </summary>
public class GoogleServiceScript : MonoBehaviour {
    public static GoogleServiceScript instance;

    private string _Rank_Dist;
    private string _Rank_Speed;

    private readonly string LEADERBOARD_ID_DIST = "LEADERBOARD_ID_DISTANCE_PLACEHOLDER";
    private readonly string LEADERBOARD_ID_SPEED = "LEADERBOARD_ID_SPEED_PLACEHOLDER";

    public bool LoggedIn
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    private string _TopSpeed = string.Empty;
    private string _TopDistance = string.Empty;
    private int _Attempt;

    /// <summary>
    /// The first instance initializes and activates Play Games and survives scene loads; any later
    /// copy destroys itself, so the platform is set up only once.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
            DontDestroyOnLoad(gameObject);

            // Sign-in is only attempted here when the main menu already exists, because the
            // sign-in callback reports its state through MainMenu.
            if (MainMenu.instance != null)
            {
                SignIn();
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void SignIn()
    {
        // The callback runs whether or not authentication succeeded; the rank and score loaders
        // check LoggedIn themselves and do nothing when signed out.
        Social.localUser.Authenticate((bool success) =>
        {
            if (MainMenu.instance != null)
            {
                MainMenu.instance.UpdateSignInOut();
            }

            GetPlayerRank_Dist();
            GetPlayerRank_Speed();
            GetPlayerScores();
        });
    }

    public void SignOut()
    {
        // The cached ranks and records are cleared so the getters and the menu show no previous
        // player's values. MainMenu.instance must exist when this is called.
        PlayGamesPlatform.Instance.SignOut();
        _Rank_Dist = string.Empty;
        _Rank_Speed = string.Empty;
        _TopSpeed = string.Empty;
        _TopDistance = string.Empty;
        MainMenu.instance.UpdateSignInOut();
        MainMenu.instance.UpdateRecord("NOT LOGGED IN", "NOT LOGGED IN");
    }

    /// <summary>
    /// LoadScores completes asynchronously, so the cached values may still be empty right after the
    /// requests are issued. Only one immediate retry is made, guarded by _Attempt; a second miss
    /// shows a re-login message and resets the counter, and the menu shows the records once the
    /// loads complete.
    /// </summary>
    public void GetPlayerScores()
    {
        if (LoggedIn)
        {
            GetPlayerRank_Dist();
            GetPlayerRank_Speed();

            // An empty or null top speed or distance means no leaderboard result has arrived yet.
            if (_TopSpeed == string.Empty || _TopDistance == string.Empty || _TopSpeed == null || _TopDistance == null)
            {
                if (_Attempt == 0)
                {
                    _Attempt = 1;
                    GetPlayerScores();
                }
                else
                {
                    MainMenu.instance.UpdateRecord("Please log in again", "Please log in again");
                    _Attempt = 0;
                }
            }
            else
            {
                MainMenu.instance.UpdateRecord(_TopSpeed + " KM/H", _TopDistance + " KM");
                _Attempt = 0;
            }
        }
        else
        {
            MainMenu.instance.UpdateRecord("NOT LOGGED IN", "NOT LOGGED IN");
            _Attempt = 0;
        }
    }

    /// <summary>
    /// Starts an asynchronous load of the player-centred entry and returns whatever rank was cached
    /// by an earlier load. The first call after sign-in therefore usually returns an empty string.
    /// </summary>
    public string GetPlayerRank_Dist()
    {
        if (LoggedIn)
        {
            PlayGamesPlatform.Instance.LoadScores(LEADERBOARD_ID_DIST, LeaderboardStart.PlayerCentered, 1,
                LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (data) =>
                {
                    // This callback also copies the leaderboard value into PlayerMainInfo, so the
                    // best local distance follows the online record. A player with no score on
                    // the board has no entry: there is no rank, and the local record stands.
                    if (data.PlayerScore == null)
                    {
                        _TopDistance = PlayerMainInfo.Distance.ToString("F0");
                        ShowRecords();
                        return;
                    }
                    _Rank_Dist = data.PlayerScore.rank.ToString();
                    _TopDistance = data.PlayerScore.value.ToString();
                    PlayerMainInfo.Distance = data.PlayerScore.value;
                    ShowRecords();
                });

            if(_Rank_Dist == string.Empty || _Rank_Dist == null)
            {
                return string.Empty;
            }
            else
            {
                return "DISTANCE RANK: " + _Rank_Dist;
            }

        }
        else
        {
            return "DISTANCE RANK: NOT LOGGED IN";
        }
    }

    /// <summary>
    /// Works like GetPlayerRank_Dist but for the speed board; the returned text comes from an
    /// earlier completed load.
    /// </summary>
    public string GetPlayerRank_Speed()
    {
        if (LoggedIn)
        {
            PlayGamesPlatform.Instance.LoadScores(LEADERBOARD_ID_SPEED, LeaderboardStart.PlayerCentered, 1,
                LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (data) =>
                {
                    if (data.PlayerScore == null)
                    {
                        _TopSpeed = PlayerMainInfo.TopSpeed.ToString("F0");
                        ShowRecords();
                        return;
                    }
                    _Rank_Speed = data.PlayerScore.rank.ToString();
                    _TopSpeed = data.PlayerScore.value.ToString();
                    PlayerMainInfo.TopSpeed = data.PlayerScore.value;
                    ShowRecords();
                });

            if (_Rank_Speed == string.Empty || _Rank_Speed == null)
            {
                return string.Empty;
            }
            else
            {
                return "SPEED RANK: " + _Rank_Speed;
            }
        }
        else
        {
            return "SPEED RANK: NOT LOGGED IN";
        }
    }

    /// <summary>
    /// Shows the loaded records in the main menu, when it is open and both loads have completed.
    /// </summary>
    private void ShowRecords()
    {
        if (MainMenu.instance != null && _TopSpeed != string.Empty && _TopDistance != string.Empty)
        {
            MainMenu.instance.UpdateRecord(_TopSpeed + " KM/H", _TopDistance + " KM");
        }
    }

    /// <summary>
    /// Requires a signed-in Play Games session; the callers check LoggedIn first.
    /// </summary>
    private bool CheckAchievement(string id)
    {
        return PlayGamesPlatform.Instance.GetAchievement(id).IsUnlocked;
    }

    /// <summary>
    /// Reports 100 percent progress only for locked achievements, so no report is sent for ones
    /// already unlocked.
    /// </summary>
    public void UnlockAchievement(string id)
    {
        if (LoggedIn)
        {
            if (!CheckAchievement(id))
            {
                Social.ReportProgress(id, 100.0f, (bool success) => { });
            }
        }
    }

    /// <summary>
    /// Increments stop once the achievement is unlocked.
    /// </summary>
    public void IncrementAchievement(string id, int increment)
    {
        if (LoggedIn)
        {
            if (!CheckAchievement(id))
            {
                PlayGamesPlatform.Instance.IncrementAchievement(id, increment, (bool success) => { });
            }
        }
    }

    public void ShowAchievementUI()
    {
        if (LoggedIn)
        {
            Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// Scores are dropped without notice when signed out, and the result callback ignores failure.
    /// </summary>
    public void AddScoreToLeaderboard(string id, long score)
    {
        if (LoggedIn)
        {
            Social.ReportScore(score, id, (bool success) => { });
        }
    }

    public void ShowLeaderboardUI()
    {
        if (LoggedIn)
        {
            Social.ShowLeaderboardUI();
        }
    }
}
