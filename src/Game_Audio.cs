using UnityEngine;

/// <summary>
/// The race sounds. Every sound plays only when sound effects are switched on in the player settings.
/// </summary>
public class Game_Audio : MonoBehaviour
{
    public AudioSource SFX_Three;
    public AudioSource SFX_Two;
    public AudioSource SFX_One;
    public AudioSource SFX_GO;
    public AudioSource SFX_Thruster;
    public AudioSource SFX_Explosion;
    public AudioSource SFX_Fire;
    public AudioSource SFX_Hurt;
    public AudioSource SFX_PickUp;
    public AudioSource SFX_Turn;
    public AudioSource SFX_Ambience;
    public AudioSource SFX_Boomerang;
    public AudioSource SFX_Phantom;
    public AudioSource SFX_Unknown;

    /// <summary>
    /// Set once a stage sound has played in this run, so the calls made every frame play it once.
    /// </summary>
    private bool _IsPlayed_Boomerang;
    private bool _IsPlayed_Phantom;
    private bool _IsPlayed_Unknown;

    public static Game_Audio instance;

    private void Awake()
    {
        instance = this;
    }

    private void Play(AudioSource source)
    {
        if (PlayerMainInfo.IsSoundFX)
        {
            source.Play();
        }
    }

    private void PlayOnce(AudioSource source, ref bool isPlayed)
    {
        if (!isPlayed)
        {
            isPlayed = true;
            Play(source);
        }
    }

    public void Play3()
    { Play(SFX_Three); }
    public void Play2()
    { Play(SFX_Two); }
    public void Play1()
    { Play(SFX_One); }
    public void PlayGO()
    { Play(SFX_GO); }
    public void PlayThruster()
    { Play(SFX_Thruster); }
    public void StopThruster()
    { SFX_Thruster.Stop(); }
    public void PlayExplosion()
    { Play(SFX_Explosion); }
    public void PlayFire()
    { Play(SFX_Fire); }
    public void StopFire()
    { SFX_Fire.Stop(); }
    public void PlayHurt()
    { Play(SFX_Hurt); }
    public void PlayPickUp()
    { Play(SFX_PickUp); }
    public void PlayTurn()
    { Play(SFX_Turn); }
    public void PlayAmbience()
    { Play(SFX_Ambience); }
    public void PlayBoomerang()
    { PlayOnce(SFX_Boomerang, ref _IsPlayed_Boomerang); }
    public void PlayPhantom()
    { PlayOnce(SFX_Phantom, ref _IsPlayed_Phantom); }
    public void PlayUnknown()
    { PlayOnce(SFX_Unknown, ref _IsPlayed_Unknown); }

    /// <summary>
    /// Stops the thruster and stage sounds, and lets each stage sound play again in the next run.
    /// </summary>
    public void ResetGameAudio()
    {
        SFX_Thruster.Stop();
        SFX_Boomerang.Stop();
        SFX_Phantom.Stop();
        SFX_Unknown.Stop();
        _IsPlayed_Boomerang = false;
        _IsPlayed_Phantom = false;
        _IsPlayed_Unknown = false;
    }
}
