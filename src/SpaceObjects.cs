/*
 * Moves a started object along local x at Speed per second. Past End_X it stops, ResetPos runs,
 * and it stays hidden until fired again.
 */
using UnityEngine;

public class SpaceObjects : BackgroundMovement
{
    private void Update()
    {
        if (IsStart)
        {
            Move();
        }
    }

    protected override void Move()
    {
        transform.Translate(Speed * Time.deltaTime, 0f, 0f);
        if(transform.position.x > End_X)
        {
            ResetSpaceObject();
        }
    }

    public void ResetSpaceObject()
    {
        IsStart = false;
        ResetPos();
        gameObject.SetActive(false);
    }
}
