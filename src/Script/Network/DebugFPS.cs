/*
 * Shows a frame-rate readout together with a soldier count. Update takes a sample once at least
 * 0.005 s of real time has passed, stores it in a three-slot ring buffer, and displays the
 * smallest sample. The text is rewritten only when that minimum differs from the value on screen
 * by more than 0.1.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DebugFPS : MonoBehaviour
{
    public TextMeshProUGUI text;

    int frameCount;

    float prevTime;

    /// <summary>
    /// A static counter shown next to the FPS; nothing in this class changes it.
    /// </summary>
    public static int heisiTimes;
    float fps1;

    int t;
    float[] a = new float[3];

    public DebugFPS()
    {
    }

    private void Update()
    {
        frameCount++;
        float time = Time.realtimeSinceStartup - prevTime;

        if (time >= 0.005f)
        {
            // Frames counted divided by elapsed real time: for example, 3 frames over 0.05 s gives
            // 60.
            float val = (float)frameCount / time;
            frameCount = 0;
            prevTime = Time.realtimeSinceStartup;

            a[t] = val;

            t++;
            if (t >= a.Length)
            {
                t = 0;
            }

            // Slots start at 0, so the minimum stays 0 until all three slots have held a sample.
            float newFPS = GALBETIAArray.MinArray(a);
            float t2 = newFPS - fps1;
            if (t2 < 0)
            {
                t2 = -t2;
            }

            if (t2 > 0.1d)
            {
                fps1 = newFPS;

                text.text = "FPS : " + fps1.ToString("0.0") + "\n" +
                    "兵士の数 : " + heisiTimes;
            }
        }
    }
}
