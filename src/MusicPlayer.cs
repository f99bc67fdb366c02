using UnityEngine;

/// <summary>
/// Persistent singleton that plays the music as the IsMusic setting says.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public AudioSource Music;

    public static MusicPlayer instance;

    /// <summary>
    /// The first copy survives scene loads; any later copy destroys itself.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Starts the music when it is on and not playing; stops it when it is off.
    /// </summary>
    public void UpdateMusic()
    {
        if (PlayerMainInfo.IsMusic)
        {
            if (!Music.isPlaying)
            {
                Music.Play();
            }
        }
        else
        {
            Music.Stop();
        }
    }
}
