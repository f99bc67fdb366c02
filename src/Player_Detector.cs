/*
 * Routes trigger contacts to the player vehicle, the ground generator or the touched pickup,
 * chosen by the other collider's tag; each contact runs at most one branch and other tags are
 * ignored.
 */
using UnityEngine;

public class Player_Detector : MonoBehaviour
{
    public Player_Vehicle Player
    {
        get
        {
            return Player_Vehicle.instance;
        }
    }
    public GroundGenerator Ground
    {
        get
        {
            return GroundGenerator.instance;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ResetPos")
        {
            Player.ResetPos();
            Ground.ResetGroundPos();
        }
        else if (other.tag == "DisRe")
        {
            Ground.SelectGround();
        }
        else if(other.tag == "Obstacle")
        {
            Player.GetHurt();
        }
        else if(other.tag == "Blower")
        {
            Player.PushVehicle();
        }
        else if(other.tag == "Pickup")
        {
            // Every collider tagged Pickup needs a PickUp_Info component here.
            other.GetComponent<PickUp_Info>().GetPickUp();
        }
    }
}
