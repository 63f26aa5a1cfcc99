/*
 * Builds the tower's floor objects in blocks of 20 floors, either up to a height at once or one
 * queued block per UPD call. SetFloor only queues block indices past makedFloor20. UPD picks the
 * queued block nearest the camera's vertical ratio and passes it to MakeFloor. SetFloorFast builds
 * every block up to the height straight away. makedFloorHash keeps a block from being built twice,
 * so a queued block that SetFloorFast already built is skipped when UPD reaches it.
 * FirstInit2FromEneFloorMana must run first so that the two parent layers exist.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class FloorMana : MonoBehaviour {

    public EnemyFloorManager eneFloorMana;
    GameObject floorObjLayer;
    GameObject floorNumberObjLayer;
    Transform floorObjLayerTF,floorNumberObjLayerTF;

    public FloorMatome PFloor;
    public Sprite floor3Sp;//周層閾値床スプライト
    public Sprite[] numSp;//数字スプライト

    /// <summary>
    /// Count of blocks already covered by SetFloor or SetFloorFast; block n holds floors n*20 to
    /// n*20+19.
    /// </summary>
    int makedFloor20;
    List<int> notMakeFloor = new List<int>();//生成床インデックス20
    HashSet<int> makedFloorHash = new HashSet<int>();
    public void SetFloorFast(int max)//ワープ用
    {
        // Adding 20 before dividing includes the block that holds floor max: max 45 gives 65 / 20
        // = 3 blocks, floors 0 to 59.
        max += 20;//20で割って多めに取得
        int oa = max / 20;//20ずつ生成
        int a = 0;//キュー済みでまだ作っていない床も作る（作った床は飛ばす）
        for (int n=a;n<oa;n++)
        {
            MakeFloor(n);
        }
        if (makedFloor20 < oa) makedFloor20 = oa;
    }
    
    public void SetFloor(int max) {
        max += 20;//20で割って多めに取得
        int oa = max / 20;//20ずつ生成
        int a = makedFloor20;
        // Only blocks from makedFloor20 up to oa are queued, so a max that is not higher than
        // before queues nothing.
        if (a >= oa) return;
        for (int n = a; n < oa; n++)
        {
            notMakeFloor.Add(n);
        }
        makedFloor20 = oa;
    }

    public void FirstInit2FromEneFloorMana()
    {
        floorObjLayer = new GameObject();
        floorObjLayer.name = "floorObj";
        floorObjLayerTF = floorObjLayer.transform;
        floorNumberObjLayer = new GameObject();
        floorNumberObjLayer.name = "floorNumberObj";
        floorNumberObjLayerTF = floorNumberObjLayer.transform;
    }
    public void MakeFloor(int i20)
    {
        // HashSet.Add returns false for a block that was already built, so repeat calls for a
        // block do nothing.
        if (!makedFloorHash.Add(i20)) return;
        int sf = i20 * 20;
        int ef = sf + 20;

        for (int n = sf; n < ef; n++)
        {
            FloorMatome it = Instantiate(PFloor, floorObjLayerTF);
            Vector3 v = it.transform.position;
            v.x = 0f;
            // Floors stack 128 units apart, the same spacing GameCamera uses for its bestFloor *
            // 128 limit.
            v.y = n * 128;
            it.transform.position = v;
            Transform itTF = it.transform;
            eneFloorMana.floorA[n] = it.gameObject;
            //奇数：階段
            if (n%2==1)
            {
                Transform kaidan = it.kaidanTF;
                Vector3 v2 = kaidan.position;
                v2.x = 129f;
                kaidan.position = v2;
            }
            //5で割って 
            if ((n + 1) % 5 == 0)
            {
                // Floors numbered 5, 10, 15 and so on (index 4, 9, 14) get a lightened wall and
                // the floor3Sp sprite.
                SpriteRenderer sr = it.kabeSR;
                Color c = sr.color;
                c.r += 0.3f;
                c.g += 0.3f;
                c.b += 0.3f;
                sr.color = c;
                sr.sprite = floor3Sp;
            }
            //床番号
            int num = n + 1;
            GameObject itemG;
            // The label is split into digit sprites, and longer numbers are shifted further left:
            // num 1234 gives sprites 1, 2, 3, 4 at x -15. Shorter numbers destroy their unused
            // digit slots.
            if (num >= 1000)
            {
                FloorNum fn = it.floorNum;
                Vector3 v2 = fn.transform.position;
                v2.x = -15f;
                fn.transform.position = v2;
                itemG = fn.gameObject;
                fn.a1.sprite = numSp[num / 1000];
                fn.a2.sprite = numSp[(num % 1000) / 100];
                fn.a3.sprite = numSp[(num % 100) / 10];
                fn.a4.sprite = numSp[(num % 10)];
            }
            else if (num >= 100)
            {
                FloorNum fn = it.floorNum;
                Vector3 v2 = fn.transform.position;
                v2.x = 0f;
                fn.transform.position = v2;
                itemG = fn.gameObject;
                fn.a1.sprite = numSp[num / 100];
                fn.a2.sprite = numSp[(num % 100) / 10];
                fn.a3.sprite = numSp[(num % 10)];
                GameObject.Destroy(fn.a4);
            }
            else if (num >= 10)
            {
                FloorNum fn = it.floorNum;
                Vector3 v2 = fn.transform.position;
                v2.x = 20f;
                fn.transform.position = v2;
                itemG = fn.gameObject;
                fn.a1.sprite = numSp[num / 10];
                fn.a2.sprite = numSp[(num % 10)];
                GameObject.Destroy(fn.a3);
                GameObject.Destroy(fn.a4);
            }
            else
            {
                FloorNum fn = it.floorNum;
                Vector3 v2 = fn.transform.position;
                v2.x = 35f;
                fn.transform.position = v2;
                itemG = fn.gameObject;
                fn.a1.sprite = numSp[num % 10];
                GameObject.Destroy(fn.a2);
                GameObject.Destroy(fn.a3);
                GameObject.Destroy(fn.a4);
            }
            itemG.transform.parent = floorNumberObjLayerTF;
            eneFloorMana.floorNumA[n] = itemG;

            // Floors above activeFloorMax are still built, but with a y scale of 0 on both the
            // floor and its number, so floorA and floorNumA get an entry for every index in the
            // block.
            if (eneFloorMana.activeFloorMax < n+1)//越えてたら
            {//無効化する
                Vector3 v2 = itTF.localScale;
                v2.y = 0;
                itTF.localScale = v2;
                itemG.transform.localScale = v2;
            }
            else
            {
                Vector3 v2 = itTF.localScale;
                v2.y = 1;
                itTF.localScale = v2;
                itemG.transform.localScale = v2;
            }
        }
    }

    public void UPD()
    {
        int c = notMakeFloor.Count;
        if (c != 0)
        {
            // The block is chosen by the camera's height as a ratio of the explored height, so
            // blocks near the view come first: 10 queued blocks and a ratio of 0.55 pick index 5.
            // The clamp covers ratios below 0 and at or above 1.
            int c2 = (int)(GameCamera.inst.GetWariaiY() * notMakeFloor.Count);
            if (c2 < 0)
            {
                c2 = 0;
            }
            else if(c2 >= notMakeFloor.Count)
            {
                c2 = notMakeFloor.Count - 1;
            }
            int key = notMakeFloor[c2];

            MakeFloor(key);
            // List.Remove drops the first entry with this value, which is the entry just built.
            notMakeFloor.Remove(key);
        }
    }
}
