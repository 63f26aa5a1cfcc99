/*
 * Places a hat sprite relative to the camera and animates it in three calls. Anime0 resets the
 * sprite and scale. Anime1, when the flag from Anime0 is set, randomly swaps between two sprites
 * more often as endWariai grows. Anime2 does its tween only if Anime1 ran since the last reset.
 */
using UnityEngine;
using DG.Tweening;

public class GuildHat : MonoBehaviour
{
    public SpriteRenderer sr;
    public Sprite guildHat, guildHat2;
    int mode;
    float time;
    bool isRekisen;
    public void SetPosFromCameraPos(Vector3 cammeraPos,float addY)
    {
        Vector3 vpos = cammeraPos;
        vpos.z = 0;
        vpos.y += addY;
        transform.position = vpos;
    }
    public void Anime0(bool isRekisen)
    {
        this.isRekisen = isRekisen;
        mode = 0;
        time = 0;
        transform.setScale(1f);
        sr.sprite = guildHat;
    }

    public void Anime1(float endWariai)
    {
        mode = 1;
        if (isRekisen) {
            time += Time.deltaTime;
            float baisonu = 0.05f;
            if (endWariai<0.5f) {
                baisonu = 0.1f;
            }
            if (time>baisonu) {
                // Swap chance is 1.2×endWariai−0.4. It is 0.2 at 0.5, and no swap happens at or
                // below 1/3.
                if (UnityEngine.Random.value < -0.4f + endWariai *1.2f) {
                    if (sr.sprite == guildHat) {
                        sr.sprite = guildHat2;
                    } else {
                        sr.sprite = guildHat;
                    }
                    time = 0;
                } else {
                    if (sr.sprite == guildHat2) {
                        sr.sprite = guildHat;
                    }
                    // After a miss the timer restarts below zero. With an interval of 0.1 it
                    // restarts at −0.02, so the next check comes 0.12s later.
                    time = -0.03f+baisonu*0.1f;
                }
            }
        } 
    }

    public void Anime2()
    {
        // The mode check limits the pop tween to once per Anime1 run after Anime0.
        if (mode == 1) {
            mode = 2;
            if (isRekisen) {
                sr.sprite = guildHat2;
            }
            transform.DOScale(1.1f, 0.5f).SetEase(DG.Tweening.Ease.OutBack);
        }
        
    }
}
