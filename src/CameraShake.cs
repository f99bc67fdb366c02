using UnityEngine;

/// <summary>
/// On the camera: jolts its local position at random, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private Vector3 _OriginPos;
    private float _Magnitude;
    private float _Time_Left;

    public static CameraShake instance;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (_Time_Left > 0f)
        {
            _Time_Left -= Time.deltaTime;
            transform.localPosition = _Time_Left > 0f
                ? _OriginPos + new Vector3(Random.Range(-_Magnitude, _Magnitude), Random.Range(-_Magnitude, _Magnitude), 0f)
                : _OriginPos;
        }
    }

    /// <summary>
    /// Shakes by up to magnitude on X and Y each frame for time seconds. A shake during another
    /// one restarts the time and keeps the first rest position.
    /// </summary>
    public void ShakeOnce(float magnitude, float time)
    {
        if (_Time_Left <= 0f)
        {
            _OriginPos = transform.localPosition;
        }
        _Magnitude = magnitude;
        _Time_Left = time;
    }
}
