using UnityEngine;

/// <summary>
/// The rotation is applied per frame, not per second, so the speed depends on frame rate.
/// </summary>
public class RotateScript : MonoBehaviour
{
    public float Speed_Rot;


    private void Update()
    {
        transform.Rotate(0f, Speed_Rot, 0f);
    }
}
