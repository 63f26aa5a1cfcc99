/*
 * Shows a sprite 70 units above the camera, fades it in over 0.3s, and when the fade finishes
 * spawns `getcry` crystal sprites and `getitem` item sprites from a shared pool, then fades the
 * sprite out over 1.1s.
 */
using DG.Tweening;
using UnityEngine;

public class BlueSuisyouAnime : MonoBehaviour
{
    public BlueSuisyouAnime_Crystal_Takarabako GetItemCryP;
    public Sprite itemSp,crySp;
    public SpriteRenderer AoiSuisyouSR;

    public void AnimeOn(int getcry,int getitem) {

        var pos=(Vector2)GameCamera.inst.transform.position;

        pos.y += 70f;
        AoiSuisyouSR.transform.setPosXY(pos);
        AoiSuisyouSR.setColorA(0);

        AoiSuisyouSR.DOFade(1f, 0.3f).OnComplete(() => {
            for (int i = 0; i < getcry; i++) {
                // Each pooled object's AnimeStart resets its scale to 0 before activating it, so
                // the DOScale call must come after AnimeStart for the grow to 3 to take effect.
                var cry= PoolObjMana<BlueSuisyouAnime_Crystal_Takarabako>.GetObj(GetItemCryP, transform) as BlueSuisyouAnime_Crystal_Takarabako;
                cry.sr.sprite = crySp;
                cry.AnimeStart(72f);
                cry.transform.DOScale(3f, 0.5f).SetEase(Ease.InOutSine);
            }
            for (int i = 0; i < getitem; i++) {
                var cry = PoolObjMana<BlueSuisyouAnime_Crystal_Takarabako>.GetObj(GetItemCryP, transform) as BlueSuisyouAnime_Crystal_Takarabako;
                cry.sr.sprite = itemSp;
                cry.AnimeStart(72f);
                // Items grow to scale 2, smaller than crystals at 3.
                cry.transform.DOScale(2f, 0.5f).SetEase(Ease.InOutSine);
            }
            AoiSuisyouSR.DOFade(0f, 1.1f).SetEase(Ease.InExpo);
        });

    }
}
