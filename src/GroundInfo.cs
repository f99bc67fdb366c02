/*
 * Holds one ground tile's placement slots, which are the children of Points, and a pointer to the
 * next free slot. GroundGenerator fills the slots in order through the placement methods until
 * IsDone is true. ResetGround puts every placed object back into the generator's pools and hides
 * the tile.
 */
using UnityEngine;

public class GroundInfo : MonoBehaviour
{
    public bool IsPickUp;
    public byte GroundType;
    public Transform Points;
    public Transform Points_Blower;
    public Transform Objs;
    /// <summary>
    /// Index of the next child of Points to fill. IsDone turns true once it reaches the child
    /// count.
    /// </summary>
    private int _Pointer;


    public bool IsDone
    {
        get { return _Pointer >= Points.childCount; }
    }
    public GroundGenerator GroundGen
    {
        get { return GroundGenerator.instance; }
    }

    /// <summary>
    /// The chance is one in two, since Random.Range(0, 10) returns 0 to 9 and five of those are 5
    /// or more. The pointer advances either way.
    /// </summary>
    public void PlaceObj_Chance(Transform Obj)
    {
        if(Random.Range(0, 10) >= 5)
        {
            Obj.parent = Objs;
            Obj.position = Points.GetChild(_Pointer).position;
            Obj.gameObject.SetActive(true);
            Obj = null;
        }
        _Pointer++;
    }

    /// <summary>
    /// Uses only the first child of Points_Blower and copies its rotation as well as its position.
    /// The pointer is left untouched.
    /// </summary>
    public void PlaceObj_Blower(Transform Obj)
    {
        if(Points_Blower != null && Points_Blower.childCount > 0)
        {
            if(Random.Range(0, 10) >= 5)
            {
                Obj.parent = Objs;
                Obj.position = Points_Blower.GetChild(0).position;
                Obj.rotation = Points_Blower.GetChild(0).rotation;
                Obj.gameObject.SetActive(true);
                Obj = null;
            }
        }
    }

    public void PlaceObj(Transform Obj)
    {
        Obj.parent = Objs;
        Obj.position = Points.GetChild(_Pointer).position;
        Obj.gameObject.SetActive(true);
        Obj = null;
        _Pointer++;
    }

    /// <summary>
    /// Jumps the pointer to the end, so IsDone turns true and the generator's fill loop stops.
    /// </summary>
    public void NoPlacement()
    {
        _Pointer = Points.childCount;
    }

    public void ResetGround()
    {
        _Pointer = 0;
        // Each pass reparents child 0 out of Objs, which shrinks childCount. Objects on a pickup
        // tile all go back to Pickups. On other tiles they go by tag to the obstacle pool of this
        // tile's type or to Blowers.
        while (Objs.childCount > 0)
        {
            if (!IsPickUp)
            {
                Objs.GetChild(0).gameObject.SetActive(false);
                if (Objs.GetChild(0).gameObject.CompareTag("Obstacle"))
                {
                    if(GroundType == 1)
                    { Objs.GetChild(0).transform.parent = GroundGen.Obstacles; }
                    else if(GroundType == 2)
                    { Objs.GetChild(0).transform.parent = GroundGen.Obstacles2; }
                    else if (GroundType == 3)
                    { Objs.GetChild(0).transform.parent = GroundGen.Obstacles3; }
                }
                else if(Objs.GetChild(0).gameObject.CompareTag("Blower"))
                {
                    Objs.GetChild(0).transform.parent = GroundGen.Blowers; 
                }
            }
            else
            {
                Objs.GetChild(0).gameObject.SetActive(false);
                Objs.GetChild(0).transform.parent = GroundGen.Pickups;
            }
        }
        gameObject.SetActive(false);
    }



    
}
