/*
 * Applies a pickup's effect to the player when GetPickUp is called. Health, speed and coin pickups
 * pass Amount to Player_Vehicle, shield pickups call AddShield, and each type plays its own effect
 * index.
 */
using UnityEngine;

public class PickUp_Info : MonoBehaviour
{
    public enum PickUpType {NONE,HEALTH, SPEED, SHIELD, COIN}
    public float Amount;
    public PickUpType pickUp;

    public Player_Vehicle Player
    {
        get { return Player_Vehicle.instance; }
    }

    public void GetPickUp()
    {
        // Health, coin and shield pickups hide their parent object, while speed pickups leave it
        // shown. NONE does nothing at all.
        if (pickUp == PickUpType.HEALTH)
        {
            Player.IncreaseHealth(Amount);
            Player.PickupVFX_Play(0);
            transform.parent.gameObject.SetActive(false);
        }
        else if (pickUp == PickUpType.SPEED)
        { 
            Player.IncreaseSpeed(Amount);
            Player.PickupVFX_Play(2);
        }
        else if (pickUp == PickUpType.COIN)
        {
            Player.IncreaseCoin(Amount);
            Player.PickupVFX_Play(3);
            transform.parent.gameObject.SetActive(false);
        }
        else if (pickUp == PickUpType.SHIELD)
        {
            Player.AddShield();
            Player.PickupVFX_Play(1);
            transform.parent.gameObject.SetActive(false);
        }
    }
}
