/*
 * Drives the main menu scene. On Start it loads saved data once per app run, then refreshes
 * scores, coins, the sign-in colour, the no-ads label and rating state. Most button handlers play
 * the click sound and then open a panel, call into the service, purchase or rating singletons, or
 * load another scene. Analytics events fire only when PlayerMainInfo.IsAnalytics is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class MainMenu : MonoBehaviour
{

    /// <summary>
    /// Panels toggled by the buttons. Shop, SettingsMenu and AboutUs replace this menu, while the
    /// others open over it.
    /// </summary>
    public GameObject Shop;
    public GameObject SettingsMenu;
    public GameObject ThankYouMenu;
    public GameObject AboutUs;
    public GameObject StoreMenu;
    public GameObject RewardMenu;
    public GameObject RateMenu;

    public AnalyticsTracker AT_Store;
    public AnalyticsTracker AT_Buy;
    public AnalyticsTracker AT_Cancel;
    public AnalyticsTracker AT_Crown;
    public AnalyticsTracker AT_Ghost;
    public AnalyticsTracker AT_Hammer;
    public AnalyticsTracker AT_Warriors;
    public AnalyticsTracker AT_Jester;
    public AnalyticsTracker AT_Sphere;

    public Text txt_Speed;
    public Text txt_Distance;
    public Text txt_Coins;
    public Color col_SignIn;
    public Color col_SignOut;
    public Image img_SignInOut;
    public Text txt_NoAds;
    public Text txt_ThankYouMessage;
    public Text txt_ErrorMsg;
    public Text txt_NoAdsDetails;
    public ScrollRect PolicyScroll;
    /// <summary>
    /// Set when the no-ads purchase starts, and exposed read-write through IsNoADsPressed.
    /// </summary>
    private bool _IsNoADsPressed;

    public static MainMenu instance;
    public bool IsNoADsPressed
    {
        get { return _IsNoADsPressed; }
        set { _IsNoADsPressed = value; }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // IsStartApp is read through the type, so it lasts across scene loads. LoadGame and
        // UpdateMusic therefore run only on the first visit in a run.
        if (!PlayerMainInfo.IsStartApp)
        {
            PlayerMainInfo.IsStartApp = true;
            PlayerMainInfo.LoadGame();
            MusicPlayer.instance.UpdateMusic();
        }
        // These calls run on every visit to the scene.
        PlayerMainInfo.InitializeGameData();
        GoogleServiceScript.instance.GetPlayerScores();
        UpdateCoins();
        UpdateSignInOut();
        SetThankYouButton();
        RateUsScript.instance.LoadGameStart_Rate();
    }

    public void UpdateRecord()
    {
        // F0 rounds for display, while the leaderboard gets a truncating cast. A top speed of
        // 187.6 shows as 188 but is sent as 187.
        txt_Speed.text = "TOP SPEED: " + PlayerMainInfo.TopSpeed.ToString("F0") + " KM/H";
        txt_Distance.text = "DISTANCE: " + PlayerMainInfo.Distance.ToString("F0") + " KM";

        // Scores are sent only while signed in.
        if (GoogleServiceScript.instance.LoggedIn)
        {
            GoogleServiceScript.instance.AddScoreToLeaderboard("LEADERBOARD_ID_SPEED_PLACEHOLDER", (long)PlayerMainInfo.TopSpeed);
            GoogleServiceScript.instance.AddScoreToLeaderboard("LEADERBOARD_ID_DISTANCE_PLACEHOLDER", (long)PlayerMainInfo.Distance);
        }
    }

    public void UpdateRecord(string speed, string distance)
    {
        txt_Speed.text = "TOP SPEED: " + speed;
        txt_Distance.text = "DISTANCE: " + distance;
    }

    /// <summary>
    /// Only ever sets the text; with ads on, the label keeps its scene value.
    /// </summary>
    public void SetThankYouButton()
    {
        if (!PlayerMainInfo.IsAds)
        {
            txt_NoAds.text = "THANK YOU";
        }
    }

    public void ShowThankYouMenu()
    {
        ThankYouMenu.SetActive(true);
    }

    public void ShowThankYouMessage()
    {
        txt_ThankYouMessage.gameObject.SetActive(true);
        txt_ErrorMsg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows msg in place of the thank-you text; ShowThankYouMessage switches back.
    /// </summary>
    public void SetErrorMsg(string msg)
    {
        txt_ThankYouMessage.gameObject.SetActive(false);
        txt_ErrorMsg.gameObject.SetActive(true);
        txt_ErrorMsg.text = msg;
    }

    public void UpdateCoins()
    {
        txt_Coins.text = "COINS: " + PlayerMainInfo.Coins.ToString();
    }

    /// <summary>
    /// Colours the sign-in image by the current LoggedIn state.
    /// </summary>
    public void UpdateSignInOut()
    {
        if (GoogleServiceScript.instance.LoggedIn)
        {
            img_SignInOut.color = col_SignIn;
        }
        else
        {
            img_SignInOut.color = col_SignOut;
        }
    }

    /// <summary>
    /// Toggles the sign-in state, and scores are requested right after a sign-in request.
    /// </summary>
    public void SignInOut_Btn()
    {
        if (GoogleServiceScript.instance.LoggedIn)
        {
            GoogleServiceScript.instance.SignOut();
        }
        else
        {
            GoogleServiceScript.instance.SignIn();
            GoogleServiceScript.instance.GetPlayerScores();
        }
        GUI_Audio.instance.PlayButtonClick();
    }

    public void NewGame_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();
        if (PlayerMainInfo.IsAnalytics)
        {

            // VehicleIndex values 0 to 5 each map to one tracker; any other value sends no event.
            if (PlayerMainInfo.VehicleIndex == 0)
            {
                AT_Crown.TriggerEvent();
            }
            else if (PlayerMainInfo.VehicleIndex == 1)
            {
                AT_Ghost.TriggerEvent();
            }
            else if (PlayerMainInfo.VehicleIndex == 2)
            {
                AT_Hammer.TriggerEvent();
            }
            else if (PlayerMainInfo.VehicleIndex == 3)
            {
                AT_Warriors.TriggerEvent();
            }
            else if (PlayerMainInfo.VehicleIndex == 4)
            {
                AT_Jester.TriggerEvent();
            }
            else if (PlayerMainInfo.VehicleIndex == 5)
            {
                AT_Sphere.TriggerEvent();
            }
        }

        SceneManager.LoadSceneAsync(2);
    }

    /// <summary>
    /// The shop panel is activated before its LoadShopMenu call, and this menu hides itself last.
    /// </summary>
    public void ShopMenu_Btn()
    {
        Shop.SetActive(true);
        ShopMenu.instance.LoadShopMenu();
        GUI_Audio.instance.PlayButtonClick();
        gameObject.SetActive(false);
    }

    public void Settings_Btn()
    {
        SettingsMenu.SetActive(true);
        SettingMenu.instance.LoadSettingsMenu();
        GUI_Audio.instance.PlayButtonClick();
        gameObject.SetActive(false);
    }

    public void LeaderBoard_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();
        GoogleServiceScript.instance.ShowLeaderboardUI();
    }

    public void Achievement_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();
        GoogleServiceScript.instance.ShowAchievementUI();
    }

    /// <summary>
    /// Closes the store panel and hands off to IAPController.BuyNoAds; the purchase result is not
    /// handled here.
    /// </summary>
    public void NoAds_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();
        _IsNoADsPressed = true;
        if (PlayerMainInfo.IsAnalytics)
        {
            AT_Buy.TriggerEvent();
        }
        StoreMenu.SetActive(false);
        IAPController.instance.BuyNoAds();
    }

    public void AboutUs_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();
        AboutUs.SetActive(true);
        gameObject.SetActive(false);
    }

    public void HideThankYouMenu_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();
        ThankYouMenu.SetActive(false);
    }

    public void StoreMenu_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();

        // With ads still on, the store panel shows the local currency symbol and price from
        // IAPController. With ads already removed, the thank-you panel and message show instead.
        if (PlayerMainInfo.IsAds)
        {
            txt_NoAdsDetails.text = "This will remove Ads from this app permanently. Price: " + IAPController.instance.GetLocalCurrencySymbol() + IAPController.instance.GetLocalPriceDetail();
            StoreMenu.SetActive(true);
            if (PlayerMainInfo.IsAnalytics)
            {
                AT_Store.TriggerEvent();
            }
        }
        else
        {
            ShowThankYouMenu();
            ShowThankYouMessage();
        }
    }

    public void StoreMenu_Cancel_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();
        if (PlayerMainInfo.IsAnalytics)
        {
            AT_Cancel.TriggerEvent();
        }
        StoreMenu.SetActive(false);
    }

    public void Exit_Btn()
    {
        GUI_Audio.instance.PlayButtonClick();
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void RewardMenu_Show_Btn()
    {
        RewardMenu.SetActive(true);
    }

    /// <summary>
    /// Grants 2000 coins and refreshes the label before saving, then closes the panel.
    /// </summary>
    public void RewardMenu_Hide_Btn()
    {
        PlayerMainInfo.AddCoins(2000);
        UpdateCoins();
        PlayerMainInfo.SaveGame();

        RewardMenu.SetActive(false);
    }

    public void ShowRateMenu()
    {
        RateMenu.SetActive(true);
    }
}
