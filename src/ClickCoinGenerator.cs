using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows reward texts on a few labels in turn, each hidden again ShowTime seconds later.
/// </summary>
public class ClickCoinGenerator : MonoBehaviour
{
    public Text[] Labels;
    public float ShowTime = 1f;
    private float[] _Timers;
    private int _Index;

    public static ClickCoinGenerator instance;

    private void Awake()
    {
        instance = this;
        _Timers = new float[Labels.Length];
    }

    private void Update()
    {
        for (int i = 0; i < _Timers.Length; i++)
        {
            if (_Timers[i] > 0f)
            {
                _Timers[i] -= Time.deltaTime;
                if (_Timers[i] <= 0f)
                {
                    Labels[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows text on the next label, which restarts its time if it was still shown.
    /// </summary>
    public void ShowReward(string text)
    {
        Labels[_Index].text = text;
        Labels[_Index].gameObject.SetActive(true);
        _Timers[_Index] = ShowTime;
        _Index = (_Index + 1) % Labels.Length;
    }
}
