/*
 * Shows frames per second derived from the last frame's time, truncated to an integer; for
 * example, a deltaTime of 0.02 gives FPS 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    private void Update()
    {
        float fps = 1 / Time.deltaTime;
        GetComponent<Text>().text = "FPS " + ((int)fps);
    }
}
