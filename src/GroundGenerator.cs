/*
 * Builds an endless track from pooled ground tiles of three types. Awake lays NumberOfGround tiles
 * in a row along z, taking each from the idle list of the current type. Each later SelectGround
 * call sends the oldest laid tile back to the pool of its own type and clears it. It then draws a
 * random idle tile of the current type, places it near the far end and fills its points with
 * obstacles, a blower or pickups taken from the child pools under Obstacles, Blowers and Pickups.
 * ResetGround returns every tile and lays the row again.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundGenerator : MonoBehaviour
{
    /// <summary>
    /// Tiles currently laid out, oldest first. Index 0 is recycled next, and new tiles are appended
    /// at the end.
    /// </summary>
    public List<GameObject> GroundSelected_List;
    public List<GameObject> GroundAvailable_List;
    public List<GameObject> GroundAvailable_List2;
    public List<GameObject> GroundAvailable_List3;

    /// <summary>
    /// Each pool is the set of children of one of these transforms. Placing an object reparents it
    /// away, and GroundInfo.ResetGround reparents it back. Obstacles serves type 1 tiles;
    /// Obstacles2 and Obstacles3 serve types 2 and 3.
    /// </summary>
    public Transform Obstacles;
    public Transform Obstacles2;
    public Transform Obstacles3;
    public Transform Blowers;
    public Transform Pickups;

    public float GroundOffset_Z;
    public int NumberOfGround;
    [Tooltip("After how many stages will the pick ups start to generate.")]
    public int PickUp_Max;
    /// <summary>
    /// Number of recycles left before a pickup can be placed again. It is 0 after Awake, so the
    /// first pickup tile can take pickups at once.
    /// </summary>
    private int _PickUp_Current;
    private bool _IsPickUpPlaced;
    /// <summary>
    /// Stays false until the first SelectGround call after Awake or ResetGround, so that call only
    /// sets it and moves no tile.
    /// </summary>
    private bool IsStartDisappear;
    private bool _IsCyclingGroundType;
    private byte _GroundType = 1;

    public static GroundGenerator instance;

    private void Awake()
    {
        instance = this;
        SetupGround();
    }

    /// <summary>
    /// Example: NumberOfGround 4 and GroundOffset_Z 50 put tiles at z 0, 50, 100 and 150. Each step
    /// takes the first tile of the chosen list, which must not be empty.
    /// </summary>
    private void SetupGround()
    {
        for (int i = 0; i < NumberOfGround; i++)
        {
            // With cycling on, the type changes before every tile, so the tiles cycle 2, 3,
            // 1 and so on.
            if (_IsCyclingGroundType)
            { NextGroundType(); }

            if (_GroundType == 1)
            { SetupGroundType(ref GroundAvailable_List, new Vector3(0f, 0f, GroundOffset_Z * i)); }
            else if (_GroundType == 2)
            { SetupGroundType(ref GroundAvailable_List2, new Vector3(0f, 0f, GroundOffset_Z * i)); }
            else if(_GroundType == 3)
            { SetupGroundType(ref GroundAvailable_List3, new Vector3(0f, 0f, GroundOffset_Z * i)); }
        }
    }

    /// <summary>
    /// Steps the type through 1, 2, 3 and back to 1.
    /// </summary>
    private void NextGroundType()
    {
        if(_GroundType == 1)
        { _GroundType = 2; }
        else
        {
            if (_GroundType == 2)
            { _GroundType = 3; }
            else if (_GroundType == 3)
            { _GroundType = 1; }
        }
    }
    private void SetupGroundType(ref List<GameObject> GroundAvailable, Vector3 pos)
    {
        GameObject G = GroundAvailable[0];
        G.transform.position = pos;
        GroundAvailable.RemoveAt(0);
        GroundSelected_List.Add(G);
        G.SetActive(true);
        G = null;
    }

    public void ResetGroundPos()
    {
        for (int i = 0; i < GroundSelected_List.Count; i++)
        {
            GroundSelected_List[i].transform.position = new Vector3(0f, 0f, GroundSelected_List[i].transform.position.z - GroundOffset_Z);
        }
    }

    public void SelectGround()
    {
        if (IsStartDisappear)
        {
            if (_IsCyclingGroundType)
            { NextGroundType(); }
            GameObject G = GroundSelected_List[0];
            GroundSelected_List.RemoveAt(0);
            // The tile goes back to the pool of its own type, not the current one, so the pools
            // stay sorted by type after the type has changed.
            if (G.GetComponent<GroundInfo>().GroundType == 1)
            {
                GroundAvailable_List.Add(G);
            }
            else if(G.GetComponent<GroundInfo>().GroundType == 2)
            {
                GroundAvailable_List2.Add(G);
            }
            else if(G.GetComponent<GroundInfo>().GroundType == 3)
            {
                GroundAvailable_List3.Add(G);
            }
            G.GetComponent<GroundInfo>().ResetGround();

            int Index = 0;
            GameObject G2;
            // The tile just returned is already back in its list, so if it matches the current
            // type it can be drawn again straight away. The list of the current type must hold at
            // least one tile.
            if (_GroundType == 1)
            {
                Index = Random.Range(0, GroundAvailable_List.Count);
                G2 = GroundAvailable_List[Index];
                GroundAvailable_List.RemoveAt(Index);
                GroundSelected_List.Add(G2);
            }
            else if (_GroundType == 2)
            {
                Index = Random.Range(0, GroundAvailable_List2.Count);
                G2 = GroundAvailable_List2[Index];
                GroundAvailable_List2.RemoveAt(Index);
                GroundSelected_List.Add(G2);
            }
            else if(_GroundType == 3)
            {
                Index = Random.Range(0, GroundAvailable_List3.Count);
                G2 = GroundAvailable_List3[Index];
                GroundAvailable_List3.RemoveAt(Index);
                GroundSelected_List.Add(G2);
            }
            else
            {
                G2 = new GameObject();
            }
            // Example: NumberOfGround 6 and GroundOffset_Z 40 place the new tile at z 160.
            G2.transform.position = new Vector3(0f, 0f, (NumberOfGround - 2) * GroundOffset_Z);
            G2.SetActive(true);

            if(!G2.GetComponent<GroundInfo>().IsPickUp && Blowers.childCount > 0)
            {
                G2.GetComponent<GroundInfo>().PlaceObj_Blower(Blowers.GetChild(0));
            }

            // Each call below either moves the pointer on by one or, through NoPlacement, jumps it
            // to the end. The loop therefore ends once every point is handled or a pool runs dry.
            while (!G2.GetComponent<GroundInfo>().IsDone)
            {
                if (!G2.GetComponent<GroundInfo>().IsPickUp)
                {
                    // Each point of an obstacle tile gets the first pooled obstacle with a
                    // one-in-two chance. An obstacle that is not placed is offered again at the
                    // next point, and an empty pool ends filling for this tile.
                    if (_GroundType == 1)
                    {
                        if (Obstacles.childCount > 0)
                        { G2.GetComponent<GroundInfo>().PlaceObj_Chance(Obstacles.GetChild(0)); }
                        else
                        { G2.GetComponent<GroundInfo>().NoPlacement(); }
                    }
                    else if (_GroundType == 2)
                    {
                        if (Obstacles2.childCount > 0)
                        { G2.GetComponent<GroundInfo>().PlaceObj_Chance(Obstacles2.GetChild(0)); }
                        else
                        { G2.GetComponent<GroundInfo>().NoPlacement(); }
                    }
                    else if (_GroundType == 3)
                    {
                        if (Obstacles3.childCount > 0)
                        { G2.GetComponent<GroundInfo>().PlaceObj_Chance(Obstacles3.GetChild(0)); }
                        else
                        { G2.GetComponent<GroundInfo>().NoPlacement(); }
                    }
                }
                else
                {
                    // While the countdown is at zero, every point of a pickup tile takes a random
                    // pooled pickup until the pool runs out. Otherwise the tile stays empty.
                    if (Pickups.childCount > 0 && _PickUp_Current <= 0)
                    {
                        G2.GetComponent<GroundInfo>().PlaceObj(Pickups.GetChild(Random.Range(0, Pickups.childCount)));
                        _IsPickUpPlaced = true;
                    }
                    else
                    { G2.GetComponent<GroundInfo>().NoPlacement(); }
                }
            }

            // The countdown restarts only after the whole tile is filled, and the decrement below
            // already counts this call. With PickUp_Max 3 the counter ends at 2, and the next
            // pickup can be placed three calls later.
            if (_IsPickUpPlaced)
            {
                _PickUp_Current = PickUp_Max;
                _IsPickUpPlaced = false;
            }

            if (_PickUp_Current > 0)
            {
                _PickUp_Current--;
            }
            G = null;
            G2 = null;

        }
        else
        { IsStartDisappear = true; }
    }

    public void SetGroundType(byte Type)
    {
        _GroundType = Type;
    }

    public void StartCyclingGround()
    {
        _IsCyclingGroundType = true;
    }

    public void ResetGround()
    {
        while (GroundSelected_List.Count > 0)
        {
            GameObject G = GroundSelected_List[0];
            GroundSelected_List.RemoveAt(0);
            if(G.GetComponent<GroundInfo>().GroundType == 1)
            {
                GroundAvailable_List.Add(G);
            }
            else if (G.GetComponent<GroundInfo>().GroundType == 2)
            {
                GroundAvailable_List2.Add(G);
            }
            else if (G.GetComponent<GroundInfo>().GroundType == 3)
            {
                GroundAvailable_List3.Add(G);
            }
            G.GetComponent<GroundInfo>().ResetGround();
            G = null;
        }
        // Starting at PickUp_Max means PickUp_Max recycles must pass before the new row can get
        // its first pickup.
        _PickUp_Current = PickUp_Max;
        _IsPickUpPlaced = false;
        IsStartDisappear = false;
        SetupGround();
    }

    public void ResetGroundType()
    {
        _GroundType = 1;
        _IsCyclingGroundType = false;
    }
}
