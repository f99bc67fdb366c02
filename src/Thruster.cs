using UnityEngine;

/// <summary>
/// Sets of effects, one a speed stage, each shown or hidden as a whole.
/// </summary>
public class Thruster : MonoBehaviour
{
    public GameObject[] PlasmaSets;

    /// <summary>
    /// The set playing, -1 for none.
    /// </summary>
    public int Index_Cur { get; private set; } = -1;

    /// <summary>
    /// Plays set index and stops the others.
    /// </summary>
    public void PlayPlasmaSet(int index)
    {
        for (int i = 0; i < PlasmaSets.Length; i++)
        {
            PlasmaSets[i].SetActive(i == index);
        }
        Index_Cur = index;
    }

    /// <summary>
    /// Plays set index and leaves the others as they are.
    /// </summary>
    public void PlayPlasmaSet_NOSTOP(int index)
    {
        PlasmaSets[index].SetActive(true);
        Index_Cur = index;
    }

    public void StopAll()
    {
        PlayPlasmaSet(-1);
    }
}
