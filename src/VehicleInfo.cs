using UnityEngine;

/// <summary>
/// One of the vehicles: its thrusters, the model it leans when swerving, and its effects.
/// </summary>
public class VehicleInfo : MonoBehaviour
{
    public Thruster Thrusters;
    public Transform Model;
    /// <summary>
    /// Degrees the model rolls toward the side it moves to.
    /// </summary>
    public float TurnAngle = 20f;
    public GameObject HurtEffect;
    public GameObject Shield;
    /// <summary>
    /// Pickup effects by index: 0 health, 1 shield, 2 speed, 3 coin.
    /// </summary>
    public GameObject[] PickupVFX;

    /// <summary>
    /// The thruster set playing, -1 for none.
    /// </summary>
    public int PlasmaIndex
    {
        get
        {
            return Thrusters.Index_Cur;
        }
    }

    public void ThrusterPlay(int index)
    {
        Thrusters.PlayPlasmaSet(index);
    }

    /// <summary>
    /// Leans the model right or left while it moves that way, upright when both are false.
    /// </summary>
    public void TurnVehicle(bool right, bool left)
    {
        float angle = right ? -TurnAngle : (left ? TurnAngle : 0f);
        Model.rotation = Quaternion.Euler(0f, 0f, angle);
    }

    public void HurtVehicle(bool on)
    {
        HurtEffect.SetActive(on);
    }

    public bool IsSheildActive()
    {
        return Shield.activeSelf;
    }

    public void SetShieldActive(bool on)
    {
        Shield.SetActive(on);
    }

    /// <summary>
    /// Shows the effect; it stays shown until PickupVFX_StopAll.
    /// </summary>
    public void PickupVFX_Play(int type)
    {
        PickupVFX[type].SetActive(true);
    }

    public void PickupVFX_StopAll()
    {
        for (int i = 0; i < PickupVFX.Length; i++)
        {
            PickupVFX[i].SetActive(false);
        }
    }

    public void ForceStopAll()
    {
        Thrusters.StopAll();
    }
}
