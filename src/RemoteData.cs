using UnityEngine;

/// <summary>
/// Values tuned through Remote Settings. The fields hold the defaults; Awake replaces each with the
/// remote value when there is one.
/// </summary>
public class RemoteData : MonoBehaviour
{
    /// <summary>
    /// Internal speeds at which the Boomerang, Phantom and Unknown stages begin (shown as twice these).
    /// </summary>
    public float Speed1 = 100f;
    public float Speed2 = 175f;
    public float Speed3 = 250f;

    public static RemoteData instance;

    private void Awake()
    {
        instance = this;
        Speed1 = RemoteSettings.GetFloat("Speed1", Speed1);
        Speed2 = RemoteSettings.GetFloat("Speed2", Speed2);
        Speed3 = RemoteSettings.GetFloat("Speed3", Speed3);
    }
}
