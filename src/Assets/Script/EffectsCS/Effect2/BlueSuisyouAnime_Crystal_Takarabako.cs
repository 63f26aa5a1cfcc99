/*
 * Moves a pooled sprite from a point above the camera along a curve through a randomly offset
 * middle point toward an end point taken from the camera bounds, over about 1.2 seconds.
 * AnimeStart sets the three points and activates the object. LateUpdate advances the motion and
 * rebuilds the middle and end points whenever the camera's whole-number y changes, so the path
 * follows a scrolling camera. When progress passes 1, the object returns itself to the pool and
 * deactivates.
 */
using UnityEngine;

public class BlueSuisyouAnime_Crystal_Takarabako : PoolObjMana<BlueSuisyouAnime_Crystal_Takarabako>
{
    public SpriteRenderer sr;
    CamrraScriptExt cse;
    Transform cTF;

    Vector2 t0, t1, t2, t1r;
    float plusposy, time;
    /// <summary>
    /// Last camera y as an int; LateUpdate compares against it to detect camera movement.
    /// </summary>
    int ty=-1;

    protected override void Init()
    {
        cse = GameCamera.inst.camrraScriptExt;
        cTF = cse.transform;
    }

    public void AnimeStart(float plusposy)
    {
        this.plusposy = plusposy;
        time = 0f;

        t1r = GALBETIATemp.v21;
        // One random sign is shared by both axes, so the offset points to the upper-right or
        // lower-left. Each axis gets its own magnitude from 30 to 220.
        int x = (int)GALBETIARandom.plusMinus();
        t1r.x = x * Random.Range(30f,220f); t1r.y = x*Random.Range(30f,220f);

        Vector3 cpos = cTF.position;
        ty = (int)cpos.y;
        cpos.y += plusposy;

        t2 = GALBETIATemp.v31;
        t2.x = cse.cameraMin.x * 0.95f;
        t2.y = cse.cameraMax.y * 0.95f-80f;
        t2 =GALBETIAVector.PlusXY_Z10(t2, cpos); 


        t1 = GALBETIAVector.Wariai(t2, 0.1f, cpos, 0.9f);
        t1.x += t1r.x;
        t1.y += t1r.y;

        t0 = (Vector2)cpos;
        
        transform.position = cpos;
        transform.setScale(0f);
        gameObject.SetActive(true);
    }

    private void LateUpdate()
    {
        // Pooled, inactive instances skip all updates.
        if (IsPoolOK()) { return; }

        time += Time.deltaTime;
        // Raw progress reaches 1 at 1.2s before it is remapped by GetBezier.
        float wariai = time / 1.2f;
        wariai = GALBETIAMath.GetBezier(0f, 0.2f, 1f, wariai);
        if (wariai>1f) {
            ReturnPool();
            gameObject.SetActive(false);
            return;
        }

        // The start point t0 is kept fixed, and only t1 and t2 follow the camera.
        Vector3 cpos = cTF.position;
        if ((int)cpos.y != ty) {
            ty = (int)cpos.y;
            cpos.y += plusposy;

            t2 = GALBETIATemp.v31;
            t2.x = cse.cameraMin.x * 0.95f;
            t2.y = cse.cameraMax.y * 0.95f-80f;

            t2 = GALBETIAVector.PlusXY_Z10(t2, cpos);
            
            t1 = GALBETIAVector.Wariai(t2, 0.1f, cpos, 0.9f);
            t1.x += t1r.x;
            t1.y += t1r.y;
        }

        transform.position = (Vector3)GALBETIAMath.GetBezier(t0, t1, t2, wariai);
    }
}
