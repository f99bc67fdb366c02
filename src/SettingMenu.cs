using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings panel: each setting shows as ON or OFF and its button turns it over.
/// </summary>
public class SettingMenu : MonoBehaviour
{
    public GameObject MainMenu;

    public Text txt_SoundFX;
    public Text txt_Music;
    public Text txt_Vibration;
    public Text txt_Analytics;

    public static SettingMenu instance;

    private void Awake()
    {
        instance = this;
    }

    public void LoadSettingsMenu()
    {
        txt_SoundFX.text = OnOff(PlayerMainInfo.IsSoundFX);
        txt_Music.text = OnOff(PlayerMainInfo.IsMusic);
        txt_Vibration.text = OnOff(PlayerMainInfo.IsVibration);
        txt_Analytics.text = OnOff(PlayerMainInfo.IsAnalytics);
    }

    private static string OnOff(bool IsOn)
    {
        return IsOn ? "ON" : "OFF";
    }

    /// <summary>
    /// The click plays after the change, so it is heard only when sound effects come on.
    /// </summary>
    public void Btn_SoundFX()
    {
        PlayerMainInfo.IsSoundFX = !PlayerMainInfo.IsSoundFX;
        GUI_Audio.instance.PlayButtonClick();
        LoadSettingsMenu();
    }

    public void Btn_Music()
    {
        GUI_Audio.instance.PlayButtonClick();
        PlayerMainInfo.IsMusic = !PlayerMainInfo.IsMusic;
        MusicPlayer.instance.UpdateMusic();
        LoadSettingsMenu();
    }

    public void Btn_Vibration()
    {
        GUI_Audio.instance.PlayButtonClick();
        PlayerMainInfo.IsVibration = !PlayerMainInfo.IsVibration;
        LoadSettingsMenu();
    }

    public void Btn_Analytics()
    {
        GUI_Audio.instance.PlayButtonClick();
        PlayerMainInfo.IsAnalytics = !PlayerMainInfo.IsAnalytics;
        LoadSettingsMenu();
    }

    /// <summary>
    /// Saves the settings, goes back to the main menu and hides this panel.
    /// </summary>
    public void Btn_MainMenu()
    {
        GUI_Audio.instance.PlayButtonClick();
        PlayerMainInfo.SaveGame();
        MainMenu.SetActive(true);
        gameObject.SetActive(false);
    }
}
