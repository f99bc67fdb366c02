/*
 * Shared player for interface sounds, reached through the static instance set in Awake. Each
 * method plays its clip only while PlayerMainInfo.IsSoundFX is true.
 */
using UnityEngine;

public class GUI_Audio : MonoBehaviour
{
    public AudioSource SFX_ButtonClick;
    public AudioSource SFX_Denied;

    public static GUI_Audio instance;

    private void Awake()
    {
        instance = this;
    }

    public void PlayButtonClick()
    {
        if (PlayerMainInfo.IsSoundFX)
        {
            SFX_ButtonClick.Play();
        }
    }

    public void PlayButtonError()
    {
        if (PlayerMainInfo.IsSoundFX)
        {
            SFX_Denied.Play();
        }
    }
}
