/*
 * Runs the game-over and in-run screens. StartDelayTimer hides the UI, and after Delay_Timer_Max
 * seconds Update opens the in-game menu. On a game over that may offer a continue, with ads on, a
 * bar drains over the ad panel and then falls back to the normal menu. The continue and retry
 * buttons reset the ground and player through their singletons and return to the running UI.
 * UpdateDets writes the run's results and adds its coins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class Ingame_Menu : MonoBehaviour
{
    public GameObject UI;
    public GameObject InGameMenu;
    public GameObject Ad;
    public GameObject DetailMenu;
    public GameObject Menu;
    public GameObject Menu_NoAd;
    public GameObject RewardMenu;
    public GameObject RateMenu;
    public GameObject TapToStart;

    public Text txt_Speed;
    public Text txt_Distance;
    public Text txt_Coins;
    public Text txt_Dist_Rank;
    public Text txt_Speed_Rank;
    public Image img_Bar_Counter;
    public float bar_Speed;
    /// <summary>
    /// Set while the offer bar is draining; Update calls CountDownBar only while it is true.
    /// </summary>
    private bool _IsCountDown;

    public Color Normal;
    public Color Record;

    public float Delay_Timer_Max;
    /// <summary>
    /// A value above Delay_Timer_Max means idle. Awake and the end of each countdown park it at
    /// Delay_Timer_Max + 1.
    /// </summary>
    private float _Delay_Timer_Cur;

    public AudioSource SFX_ButtonClick;

    public AnalyticsTracker AT_AD_Continue_Menu;
    public AnalyticsTracker AT_AD_Continue_Watch;
    public AnalyticsTracker[] AT_Retry;

    public static Ingame_Menu instance;

    /// <summary>
    /// True while a continue may still be offered. Btn_Continue clears it, and the next
    /// ShowIngameMenu shows the plain menu and sets it again.
    /// </summary>
    private bool _IsContinue = true;

    private void Awake()
    {
        instance = this;
        _Delay_Timer_Cur = Delay_Timer_Max + 1f;
    }

    private void Update()
    {
        if (_IsCountDown)
        { CountDownBar(); }

        // Example: Delay_Timer_Max 2 opens the menu a little over 2 seconds after StartDelayTimer,
        // on the first frame that finds the timer at or below zero.
        if (_Delay_Timer_Cur <= Delay_Timer_Max)
        {
            if (_Delay_Timer_Cur <= 0f)
            {
                ShowIngameMenu();
                _Delay_Timer_Cur = Delay_Timer_Max + 1f;
            }
            else
            { _Delay_Timer_Cur -= Time.deltaTime; }
        }
    }

    private void CountDownBar()
    {
        // Drains by bar_Speed per second, clamped at 0. A bar_Speed of 0.25 empties a full bar in
        // 4 seconds.
        img_Bar_Counter.fillAmount = img_Bar_Counter.fillAmount - (Time.deltaTime * bar_Speed) <= 0f ? 0f : img_Bar_Counter.fillAmount - (Time.deltaTime * bar_Speed);

        if (img_Bar_Counter.fillAmount <= 0f)
        {
            _IsCountDown = false;
            // Refills the bar for the next offer before switching to the menu.
            img_Bar_Counter.fillAmount = 1f;
            ShowMenu();
        }
    }

    public void UpdateRanks()
    {
        txt_Dist_Rank.text = GoogleServiceScript.instance.GetPlayerRank_Dist();
        txt_Speed_Rank.text = GoogleServiceScript.instance.GetPlayerRank_Speed();
    }

    /// <summary>
    /// Hides the running UI and arms the timer that Update counts down.
    /// </summary>
    public void StartDelayTimer()
    {
        UI.SetActive(false);
        _Delay_Timer_Cur = Delay_Timer_Max;
    }

    public void ShowAdMenu()
    {
        Ad.SetActive(true);
        Menu.SetActive(false);
        DetailMenu.SetActive(false);
    }

    public void ShowMenu()
    {
        Menu.SetActive(true);
        DetailMenu.SetActive(true);
        Ad.SetActive(false);
        Menu_NoAd.SetActive(false);
    }

    public void ShowMenuNoAd()
    {
        Ad.SetActive(false);
        Menu.SetActive(false);
        Menu_NoAd.SetActive(true);
        DetailMenu.SetActive(true);
    }

    public void ShowUI()
    {
        UI.SetActive(true);
        InGameMenu.SetActive(false);
    }

    public void ShowIngameMenu()
    {
        InGameMenu.SetActive(true);
        UI.SetActive(false);

        // With ads on, the bar starts full and drains over the ad panel, and the analytics event
        // is sent only if analytics is also allowed. With ads off, the no-ad menu shows with no
        // countdown.
        if (_IsContinue)
        {
            if (PlayerMainInfo.IsAds)
            {
                if (PlayerMainInfo.IsAnalytics)
                {
                    AT_AD_Continue_Menu.TriggerEvent();
                }
                img_Bar_Counter.fillAmount = 1f;
                ShowAdMenu();
                _IsCountDown = true;
            }
            else
            {
                _IsCountDown = false;
                ShowMenuNoAd();
            }
        }
        else
        {
            ShowMenu();
            _IsContinue = true;
        }
    }

    public void TapToStartVisible(bool IsShow)
    {
        TapToStart.SetActive(IsShow);
    }

    public void UpdateDets(string TopSpeed, string Dist, string Coins)
    {
        txt_Speed.text = TopSpeed;
        txt_Distance.text = Dist;
        txt_Coins.text = Coins;
    }

    /// <summary>
    /// The record checks run before AddCoins. Each text turns the Record colour or goes back to
    /// Normal. F0 rounds, so 187.6 becomes 188.
    /// </summary>
    public void UpdateDets(float TopSpeed, float Dist, int Coins)
    {
        if (PlayerMainInfo.IsSpeedRecord(TopSpeed))
        {
            txt_Speed.color = Record;
        }
        else
        {
            txt_Speed.color = Normal;
        }

        if (PlayerMainInfo.IsDistRecord(Dist))
        {
            txt_Distance.color = Record;
        }
        else
        {
            txt_Distance.color = Normal;
        }

        PlayerMainInfo.AddCoins(Coins);

        txt_Speed.text = "TOP SPEED: " + TopSpeed.ToString("F0") + " KM/H";
        txt_Distance.text = "DISTANCE: " + Dist.ToString("F0") + " KM";
        txt_Coins.text = "COINS: " + Coins.ToString();
    }

    public void Btn_StartGame()
    {
        Player_Vehicle.instance.TapStart();
        TapToStartVisible(false);
    }

    /// <summary>
    /// The panel chosen here is what the next game-over screen starts from. ShowUI then hides the
    /// in-game menu and shows the running UI. The ground type and cycling state are kept, unlike in
    /// Btn_Retry.
    /// </summary>
    public void Btn_Continue()
    {
        if (PlayerMainInfo.IsSoundFX)
        {
            SFX_ButtonClick.Play();
        }
        RateUsScript.instance.GamePlay_RateMenu();
        AdController.instance.PlayRewardAD();
        GroundGenerator.instance.ResetGround();
        Player_Vehicle.instance.Continue();
        _IsContinue = false;

        if (PlayerMainInfo.IsAds)
        {

            if (PlayerMainInfo.IsAnalytics)
            {
                AT_AD_Continue_Watch.TriggerEvent();
            }
            ShowAdMenu();
        }
        else
        {
            ShowMenu();
        }
        ShowUI();
    }

    /// <summary>
    /// Resets the ground type before the ground, so the new layout starts at type 1 with type
    /// cycling off. The analytics index must be below the length of AT_Retry.
    /// </summary>
    public void Btn_Retry()
    {
        if (PlayerMainInfo.IsAnalytics)
        {
            AT_Retry[PlayerMainInfo.VehicleIndex].TriggerEvent();
        }
        RateUsScript.instance.GamePlay_RateMenu();
        GroundGenerator.instance.ResetGroundType();
        GroundGenerator.instance.ResetGround();
        Player_Vehicle.instance.ResetGame();
        if (PlayerMainInfo.IsSoundFX)
        {
            SFX_ButtonClick.Play();
        }
        AdController.instance.VideoADCount();
        ShowAdMenu();
        ShowUI();
    }

    public void Btn_MainMenu()
    {
        if (PlayerMainInfo.IsSoundFX)
        {
            SFX_ButtonClick.Play();
        }
        AdController.instance.VideoADCount();
        // Loads build scene 1 asynchronously, the same scene LoadScreen opens.
        SceneManager.LoadSceneAsync(1);
    }

    public void Btn_Leaderboard()
    {
        if (PlayerMainInfo.IsSoundFX)
        {
            SFX_ButtonClick.Play();
        }
        GoogleServiceScript.instance.ShowLeaderboardUI();
    }

    public void Btn_Achievement()
    {
        if (PlayerMainInfo.IsSoundFX)
        {
            SFX_ButtonClick.Play();
        }
        GoogleServiceScript.instance.ShowAchievementUI();
    }

    public void Btn_RewardMenuShow()
    {
        RewardMenu.SetActive(true);
    }

    /// <summary>
    /// Closing the reward panel grants 2000 coins and saves at once.
    /// </summary>
    public void Btn_RewardMenuHide()
    {
        PlayerMainInfo.AddCoins(2000);
        PlayerMainInfo.SaveGame();
        RewardMenu.SetActive(false);
    }

    public void ShowRateMenu()
    {
        RateMenu.SetActive(true);
    }
}
