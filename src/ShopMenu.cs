using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop panel: pages through the vehicles, buys them with coins and chooses the one to race.
/// </summary>
public class ShopMenu : MonoBehaviour
{
    public GameObject MainMenu;

    public Text txt_VehicleName;
    public Text txt_Stats;
    public Text txt_Price;
    public Text txt_Coins;

    /// <summary>
    /// The vehicle shown, which need not be the chosen one.
    /// </summary>
    private int _Index_Shown;

    public static ShopMenu instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the chosen vehicle.
    /// </summary>
    public void LoadShopMenu()
    {
        _Index_Shown = PlayerMainInfo.VehicleIndex;
        ShowVehicle();
    }

    /// <summary>
    /// Acceleration is shown in tenths per second, so 1.2 shows as 12.
    /// </summary>
    private void ShowVehicle()
    {
        int i = _Index_Shown;
        txt_VehicleName.text = PlayerMainInfo.Vehicle_Names[i].ToUpper();
        txt_Stats.text = "HEALTH: " + PlayerMainInfo.Vehicle_Health[i].ToString()
            + "\nACCELERATION: " + (PlayerMainInfo.Vehicle_Acceleration[i] * 10f).ToString("F0")
            + "\nHANDLING: " + PlayerMainInfo.Vehicle_SpeedSide[i].ToString("F0");

        if (i == PlayerMainInfo.VehicleIndex)
        {
            txt_Price.text = "CHOSEN";
        }
        else if (PlayerMainInfo.Vehicle_Owned[i])
        {
            txt_Price.text = "OWNED";
        }
        else
        {
            txt_Price.text = "PRICE: " + PlayerMainInfo.Vehicle_Price[i].ToString();
        }

        txt_Coins.text = "COINS: " + PlayerMainInfo.Coins.ToString();
    }

    /// <summary>
    /// Wraps round from the last vehicle to the first.
    /// </summary>
    public void Btn_Next()
    {
        GUI_Audio.instance.PlayButtonClick();
        _Index_Shown = (_Index_Shown + 1) % PlayerMainInfo.Vehicle_Names.Length;
        ShowVehicle();
    }

    public void Btn_Previous()
    {
        GUI_Audio.instance.PlayButtonClick();
        _Index_Shown = (_Index_Shown + PlayerMainInfo.Vehicle_Names.Length - 1) % PlayerMainInfo.Vehicle_Names.Length;
        ShowVehicle();
    }

    /// <summary>
    /// An owned vehicle becomes the chosen one. One not owned is bought and chosen when the coins
    /// cover its price; otherwise the error sound plays and nothing changes. The race stats follow
    /// the choice and the game is saved.
    /// </summary>
    public void Btn_Buy()
    {
        int i = _Index_Shown;
        if (!PlayerMainInfo.Vehicle_Owned[i])
        {
            if (PlayerMainInfo.Coins < PlayerMainInfo.Vehicle_Price[i])
            {
                GUI_Audio.instance.PlayButtonError();
                return;
            }
            PlayerMainInfo.AddCoins(-PlayerMainInfo.Vehicle_Price[i]);
            PlayerMainInfo.Vehicle_Owned[i] = true;
        }

        GUI_Audio.instance.PlayButtonClick();
        PlayerMainInfo.VehicleIndex = i;
        PlayerMainInfo.InitializeGameData();
        PlayerMainInfo.SaveGame();
        ShowVehicle();
    }

    /// <summary>
    /// Goes back to the main menu, which shows the coins anew, and hides this panel.
    /// </summary>
    public void Btn_MainMenu()
    {
        GUI_Audio.instance.PlayButtonClick();
        MainMenu.SetActive(true);
        global::MainMenu.instance.UpdateCoins();
        gameObject.SetActive(false);
    }
}
