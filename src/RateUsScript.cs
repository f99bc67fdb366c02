using UnityEngine;

/// <summary>
/// Asks for a rating every few main menu starts and every few continues or retries, until the
/// player has rated. The counts are saved. One copy per scene (main menu and race); both share the
/// saved counts.
/// </summary>
public class RateUsScript : MonoBehaviour
{
    public static RateUsScript instance;

    [Tooltip("Main menu starts between rate prompts.")]
    public int Rate_Every_Start = 5;
    [Tooltip("Continues and retries between rate prompts.")]
    public int Rate_Every_Game = 3;

    private readonly string STORE_URL = "https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER";
    private readonly string KEY_COUNT_START = "Rate_Count_Start";
    private readonly string KEY_COUNT_GAME = "Rate_Count_Game";
    private readonly string KEY_RATED = "Rate_Rated";

    private void Awake()
    {
        instance = this;
    }

    public void LoadGameStart_Rate()
    {
        if (Count(KEY_COUNT_START, Rate_Every_Start))
        {
            MainMenu.instance.ShowRateMenu();
        }
    }

    public void GamePlay_RateMenu()
    {
        if (Count(KEY_COUNT_GAME, Rate_Every_Game))
        {
            Ingame_Menu.instance.ShowRateMenu();
        }
    }

    /// <summary>
    /// Opens the store page and stops the prompts for good.
    /// </summary>
    public void Open_Rate_Now_Application()
    {
        Application.OpenURL(STORE_URL);
        PlayerPrefs.SetInt(KEY_RATED, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds one to the saved count and tells whether it is a multiple of every. Once rated,
    /// nothing is counted and the answer is false.
    /// </summary>
    private bool Count(string key, int every)
    {
        if (PlayerPrefs.GetInt(KEY_RATED, 0) == 1)
        {
            return false;
        }

        int count = PlayerPrefs.GetInt(key, 0) + 1;
        PlayerPrefs.SetInt(key, count);
        PlayerPrefs.Save();
        return count % every == 0;
    }
}
