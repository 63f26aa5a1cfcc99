/*
 * Makes an object hop up and down in a loop. Start pushes time negative by 1 to 6 s, delaying the
 * first hop. In mode 0, time runs up to 0.5 s while a shaped sine sets the height. Mode 1 then
 * waits 0.7 s and restarts mode 0 after a fresh random delay of 0 to 0.5 s.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class DropItemAnim : MonoBehaviour
{
    public DropItemAnim()
    {
    }

    private void Start()
    {
        time += -UnityEngine.Random.Range(1f, 6f);
    }

    int mode;
    float time;
    float time2;
    Vector3 tempPos;
    bool t;
    void Update()
    {
        if (mode == 0)
        {
            time += Time.deltaTime;

            if (time >= 0)
            {
                if (t == false)
                {
                    // The base position is captured once, on the first active frame, and every
                    // later height is an offset from it.
                    tempPos = transform.position;
                    t = true;
                }

                Vector3 pos = transform.position;
                // The sine term lies in 0..1.04, and the cubic blend raises the peak to about
                // 1.08, so the hop peaks near 7.6 units.
                float val = (Mathf.Sin(time * 10) + 1) * 0.52f;
                val = val * val * val * 0.5f + val * 0.5f;//カーブ
                if (val < 0.14f)
                {
                    val = 0;
                }

                // At time 0.5, sin(5) ≈ -0.96, so val ≈ 0.02. That is clamped to 0, so the object
                // lands at its base height before the pause.
                if (time >= 0.5f)
                {
                    mode = 1;
                }

                pos.y = tempPos.y + (val * 7);

                transform.position = pos;
            }
        }
        else
        {
            time2 += Time.deltaTime;
            if (time2 >= 0.7f)
            {
                time2 = 0;
                mode = 0;
                time = -UnityEngine.Random.Range(0f, 0.5f);
            }
        }
    }
}
