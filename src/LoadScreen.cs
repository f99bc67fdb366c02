/*
 * Counts Timer down each frame. At zero it loads build scene 1 asynchronously and sets Timer to
 * 100.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScreen : MonoBehaviour
{
    public float Timer;

    private void Update()
    {
        if(Timer <= 0f)
        {
            Timer = 100f;
            SceneManager.LoadSceneAsync(1);
        }
        else
        {
            Timer -= Time.deltaTime;
        }
    }
}
