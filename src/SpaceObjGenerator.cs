/*
 * Launches background space objects at random intervals. Once the timer runs out, Update picks a
 * random object each frame until it finds an idle one. It then starts that object and sets a new
 * wait between 1 and Timer seconds.
 */
using UnityEngine;

public class SpaceObjGenerator : MonoBehaviour
{
    public static SpaceObjGenerator instance;

    public SpaceObjects[] SpaceObjs;
    private SpaceObjects SpaceObj
    {
        get { return SpaceObjs[_Index]; }
    }
    private int _Index;

    public float Timer;
    private float _Timer_Current;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        _Timer_Current = Timer;
    }

    private void Update()
    {
        if(_Timer_Current < 0f)
        { FireSpaceObject(); }
        else
        { _Timer_Current -= Time.deltaTime; }
    }

    private void FireSpaceObject()
    {
        _Index = Random.Range(0, SpaceObjs.Length);

        if (!SpaceObj.IsStart)
        {
            SpaceObj.gameObject.SetActive(true);
            SpaceObj.IsStart = true;
            _Timer_Current = Random.Range(1f, Timer);
        }
    }

    /// <summary>
    /// Restores the full wait, then stops and hides every object.
    /// </summary>
    public void ResetSpaceObjGenerator()
    {
        _Timer_Current = Timer;
        for (int i = 0; i < SpaceObjs.Length; i++)
        {
            SpaceObjs[i].ResetSpaceObject();
        }
    }
}
