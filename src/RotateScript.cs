using UnityEngine;

/// <summary>
/// Speed_Rot is in degrees per second, so the spin is alike at any frame rate.
/// </summary>
public class RotateScript : MonoBehaviour
{
    public float Speed_Rot;


    private void Update()
    {
        transform.Rotate(0f, Speed_Rot * Time.deltaTime, 0f);
    }
}
