/*
 * Moves a pooled coin sprite in two phases measured from the camera's bottom-center. For the first
 * 0.7s it arcs from its spawn point with random sideways drift. After that it blends toward a
 * stored corner point with a downward bump, and returns to the pool once it crosses the left or
 * top limit. The camera, its half-height and the limit points are static. The first Awake fills
 * them, and every coin shares them.
 */
using UnityEngine;

public class GetCoin : PoolObjMana<GetCoin> {
    static GameCamera gameCamerObj;
    static Transform GameCameraTF;
    static float cameraH;

    Vector3 tempPos, tempPos2;
    static Vector3 lt,ltd;

    float dybai, dx, time;

    private void Awake()
    {
        
        if (gameCamerObj == default) {
            gameCamerObj = GameCamera.inst;
                cameraH = gameCamerObj.gameCamera.orthographicSize;
            GameCameraTF = gameCamerObj.transform;
        }
        // The limits are captured only while lt is still zero.
        if (lt==Vector3.zero) {
            lt = gameCamerObj.lt;
            ltd = gameCamerObj.lt;
        }
    }

    public void onFunc(Vector3 pos) {
        transform.position = tempPos = pos;
            time = 0;
        tempPos2 = Vector3.zero;
        dx = Random.Range(-50f, 50f);
        dybai = Random.Range(0.6f, 1f);
        gameObject.SetActive(true);
    }

    public void onFuncTimeTobasi(Vector3 pos) {
        transform.position = tempPos = pos;
        // Starting time at 0.3–0.7s skips part of the scatter arc, and the coin can start the
        // second phase sooner.
        time = Random.Range(0.3f, 0.7f);
        tempPos2 = Vector3.zero;
        dx = Random.Range(-50f, 50f);
        dybai = Random.Range(0.6f, 1f);
        gameObject.SetActive(true);
    }

    private void Update() {
        time += Time.deltaTime;
        Vector3 pos = GameCameraTF.position;
        // Positions are kept relative to the bottom-center of the camera view, so coins move with
        // a scrolling camera.
        pos.y -= cameraH;

        float time2 = time - 0.7f;
        if (time2<0f) {
            time2 = 0f;
        } else if (tempPos2== Vector3.zero) {
            tempPos2 = GALBETIAVector.MinusXY_Z10(transform.position, pos); 
        }
        if (time2==0) {
            Vector3 posbf1 = GALBETIAVector.MinusXY_Z10(tempPos,pos);
            posbf1.x += dx * time;
            // Height is 200t−350t³ times dybai. At t=0.5 and dybai 1, the coin is 56.25 above its
            // start.
            posbf1.y -= time*time*time * 350f * dybai - time * 200f * dybai;
            posbf1.z = 10f;
            transform.position = GALBETIAVector.PlusXY_Z10(posbf1, pos);
            return;

        }
        
            // The weights y0 and y1 always sum to 1, and y1 grows from 0 as time2 rises.
            float y1 = 0.6f*time2 + 1.5f * time2 * time2;
            float y0 = 1f - y1;
            Vector3 posbf2 = GALBETIAVector.Wariai(tempPos2, y0, ltd, y1);
        
        
            // The bump 2t(1−2t) peaks at time2=0.25 with 0.25, which is 50×dybai downward. It is
            // clamped to 0 after time2 reaches 0.5.
            float y11 = time2 * 2f;
            float y01 = 1f - y11;
            y11 *= y01;
            if (y11 < 0) { y11 = 0; }

        posbf2.y -= 200f*y11*dybai;
        if (posbf2.x < lt.x || posbf2.y>lt.y) {
            ReturnPool();
            gameObject.SetActive(false);
            return;
        }
            transform.position =GALBETIAVector.PlusXY_Z10( posbf2,pos);
    }

}
