/*
 * Plays a one-shot frame animation where set places it, one frame per 1/32 second for frames 0 to
 * 9, then parks the object off screen.
 */
using UnityEngine;

public class Syoukan:MonoBehaviour
{
    public Sprite[] syoukanSp;
    public SpriteRenderer sr;
    private float time;
    private int nowSpNum = -1;
    private Vector3 outPos = new Vector3(-1000, -1000);
    public void set(Vector3 pos){
        time = 0;
        this.transform.position = pos;
    }
    void Update () {
        time += Time.deltaTime;
        int now = (int)(time * 32);
        if (now <= 9) {
            if (nowSpNum != now) {
                sr.sprite = syoukanSp[now];
                nowSpNum = now;
            }
        }else{
            // Adding 10000 keeps this branch from repeating until set resets time.
            if (time < 10000){
                this.transform.position = outPos;
                time += 10000;
            }
        }
    }

}
