using UnityEngine;

/// <summary>
/// A background object that drifts across and also spins its model by Rotate_Z degrees each second.
/// </summary>
public class SpaceObjectRot : SpaceObjects
{
    public float Rotate_Z;
    public GameObject RotateModel;

    private void Update()
    {
        if (IsStart)
        {
            Move();
            Rotate();
        }
    }

    private void Rotate()
    {
        RotateModel.transform.Rotate(0f, 0f, Rotate_Z * Time.deltaTime);
    }
}
