using UnityEngine;

/// <summary>
/// Moves along X by Speed a second while IsStart is set, and goes back to its start position once
/// its world X passes End_X.
/// </summary>
public class BackgroundMovement : MonoBehaviour
{
    public bool IsStart;
    public float Speed;
    public float End_X;
    private Vector3 _StartPos;

    private void Awake()
    {
        _StartPos = transform.localPosition;
    }

    private void Update()
    {
        if (IsStart)
        {
            Move();
        }
    }

    protected virtual void Move()
    {
        transform.Translate(Speed * Time.deltaTime, 0f, 0f);
        if (transform.position.x > End_X)
        {
            ResetPos();
        }
    }

    public void ResetPos()
    {
        transform.localPosition = _StartPos;
    }
}
