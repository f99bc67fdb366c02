/*
 * Button handlers for the about panel. Returning shows MainMenu and hides this panel. The privacy
 * policy opens on top of it, and its back button only hides the policy again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutUsMenu : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject PrivacyPolicy;

    public void Btn_MainMenu()
    {
        GUI_Audio.instance.PlayButtonClick();
        MainMenu.SetActive(true);
        gameObject.SetActive(false);
    }

    public void Btn_PrivacyPolicy()
    {
        GUI_Audio.instance.PlayButtonClick();
        PrivacyPolicy.SetActive(true);
    }

    public void Btn_RateNow()
    {
        RateUsScript.instance.Open_Rate_Now_Application();
    }

    public void Btn_PrivacyPolicy_Back()
    {
        GUI_Audio.instance.PlayButtonClick();
        PrivacyPolicy.SetActive(false);
    }
}
