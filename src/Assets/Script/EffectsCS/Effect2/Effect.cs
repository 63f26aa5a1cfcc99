/*
 * Spawns pooled visual effects at world positions: damage and coin number text, flying coins and
 * items, and warp, summon and all-attack animations. firstInit2 has to run before any text is
 * shown, because it builds the num1 and num2 sprite tables and their per-glyph spacing arrays,
 * which OnDamegeText passes to DamegeText.SetCount. Warp and summon requests are shared between
 * two reusable components, each remembering the floor (pos.y / 128) it last served. Coins, items
 * and texts come from PoolObjMana pools parented under a layer object created in firstInit2, and
 * OnGetCoin finishes by showing the coin amount through OnDamegeText.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect : MonoBehaviour {
    public List<Sprite> num1List, num2NList;

    /// <summary>
    /// Horizontal advance for each glyph index of num1 and num2, filled in firstInit2 and handed to
    /// SetCount together with the matching sprite array.
    /// </summary>
    float[] fontNum01ZureX, fontNum2ZureX;

    public DamegeText Num1P;
    public GetCoin GetCoinP;
    public GameObject PGetItem, PGetGoldItem;
    public GetItem GetItemP, GeteColdItemP;

    public Syoukan syoukanC, syoukan2C, syoukanYusyanoTeC, syoukanMiniC,eneWapusyoukanMiniC;
    /// <summary>
    /// Floor index each summon component last served; both start at 0, which is why the first
    /// request on floor 0 goes to syoukanC.
    /// </summary>
    int syoukan1Floor = 0, syoukan2Floor = 0;
    public Wapu wapuC,wapu2C,eneWapuC,eneWapu2C;
    int wapu1Floor = 0,wapu2Floor = 0;
    public Wapu allAttackC;

    public GameCamera gameCamera;
    GameObject effectObjLayer;
    Transform effectObjLayerTF;
    /// <summary>
    /// Flipped on every OnEneWapu call so the two enemy warp components take turns.
    /// </summary>
    bool eneWapuChange;

    Color damageTextColorSyu1 = new Color(1f,0.3f,0.35f);
    /// <summary>
    /// Running positions of recent type 0 and type 1 texts; each new text moves its type's position
    /// halfway toward itself.
    /// </summary>
    Vector2 textVtS0, textVtS1;

    /// <summary>
    /// It empties num1List and num2NList at the end, so a second call would find no sprites to look
    /// up.
    /// </summary>
    public void firstInit2() {
        effectObjLayer = new GameObject();
        effectObjLayer.name = "effectObj";
        effectObjLayerTF = effectObjLayer.transform;

        //num1ダメージテキスト//
        var dicSp = GetSrpiteDict(num1List);

        // num1 layout: slots 0–9 hold the digits, 10–13 hold four sprites chosen by L.getContry(),
        // and 14–39 hold Num1_e1 to Num1_e26.
        num1 = new Sprite[40];

        for (int i = 0; i < 10; i++) {
            // If a sprite name is missing from the list, the dictionary indexer throws
            // KeyNotFoundException.
            num1[i] = dicSp["Num1_" + i + ""];
        }


        if (L.getContry() == 0) {
            for (int i = 0; i < 4; i++) {
                num1[i + 10] = dicSp["Num1_j" + (i + 1)];
            }
        } else {
            num1[10] = dicSp["Num1_K"];
            num1[11] = dicSp["Num1_M"];
            num1[12] = dicSp["Num1_B"];
            num1[13] = dicSp["Num1_T"];
        }

        for (int i = 0; i < 26; i++) {
            num1[i + 14] = dicSp["Num1_e" + (i + 1)];
        }
        num1List.Clear();
        //ずれ
        fontNum01ZureX = new float[40];

        // Every glyph starts at 9.7, slot 1 becomes 7.5, slots 10–13 and 14–39 are overridden, and
        // a few of 14–39 are tightened again; for example, slot 22 ends at 9.25 − 1.25 = 8.0.
        for (int i = 0; i < 40; i++) {
            fontNum01ZureX[i] = 9.7f;
        }
        fontNum01ZureX[1] = 7.5f;

        if (L.getContry() == 0) {
            for (int i = 10; i < 14; i++) {
                fontNum01ZureX[i] = 11.25f;
            }
        } else {
            for (int i = 10; i < 14; i++) {
                fontNum01ZureX[i] = 11f;
            }
        }

        for (int i = 14; i < 40; i++) {
            fontNum01ZureX[i] = 9.25f;
        }
        fontNum01ZureX[16] -= 0.5f;
        fontNum01ZureX[18] -= 0.25f;
        fontNum01ZureX[22] -= 1.25f;
        fontNum01ZureX[23] -= 1f;
        fontNum01ZureX[25] -= 1.25f;
        fontNum01ZureX[33] -= 0.25f;

        //num2ダメージテキスト//
        num2 = new Sprite[40];

        // num2 is filled by position in num2NList, not by name, so the order of that list matters.
        for (int i = 0; i < 10; i++) {
            num2[i] = num2NList[i];
        }

        if (L.getContry() == 0) {
            for (int i = 10, j = 0; i <= 13; i++, j++) {
                num2[j + 10] = num2NList[i];
            }
        } else {
            // When L.getContry() is not 0, list items 41–44 fill slots 10–13, so num2NList needs
            // at least 45 entries.
            num2[10] = num2NList[41];
            num2[11] = num2NList[42];
            num2[12] = num2NList[43];
            num2[13] = num2NList[44];
        }

        for (int i = 14, j = 0; i <= 28; i++, j++) {
            num2[j + 14] = num2NList[i];
        }
        // List item 29 is skipped: items 14–28 fill slots 14–28 and items 30–40 fill slots 29–39.
        for (int i = 30, j = 0; i <= 40; i++, j++) {
            num2[j + 29] = num2NList[i];
        }
        num2NList.Clear();

        //文字間隔//
        fontNum2ZureX = new float[40];
        for (int i = 0; i < 40; i++) {
            fontNum2ZureX[i] = 11.5f;
        }
        fontNum2ZureX[1] = 8.5f;

        fontNum2ZureX[6] = 12f;
        fontNum2ZureX[8] = 12f;
        fontNum2ZureX[9] = 12f;

        fontNum2ZureX[10] = 12.75f;
        fontNum2ZureX[11] = 12.75f;
        fontNum2ZureX[12] = 12.75f;
        fontNum2ZureX[13] = 12.75f;

        fontNum2ZureX[16] -= 0.25f;
        fontNum2ZureX[19] -= 0.5f;

        fontNum2ZureX[22] -= 3.4f;
        fontNum2ZureX[23] -= 3.25f;
        fontNum2ZureX[25] -= 3.4f;
        // A final uniform reduction of 0.25 applies after the overrides, so slot 1 ends at 8.25
        // and slot 10 at 12.5.
        for (int i = 0; i < 40; i++) {
            fontNum2ZureX[i] -= 0.25f;
        }

    }

    /// <summary>
    /// An eneTimes of exactly 4 becomes 3.5, and any value above 4 becomes 3.8. For example,
    /// eneTimes 2 with muki 1 shifts x by 13 + 3 = 16 and sets the x scale to 1.
    /// </summary>
    public void OnAllAttack(Vector3 pos,int muki,float eneTimes) {

            pos.y += 38f;
        if (eneTimes ==4) {
            eneTimes = 3.5f;
        }
        if (eneTimes >=4) {
            eneTimes = 3.8f;
        }
        pos.x += (13f+eneTimes*1.5f) * muki;
        allAttackC.transform.setLocalScaleX(muki*eneTimes*0.5f);
        allAttackC.set(pos);
    }

    /// <summary>
    /// If the floor matches wapu1Floor, wapuC replays. Otherwise wapu2C takes the floor when it
    /// already holds it or its floor is not above wapu1Floor; failing that, wapuC takes it. With
    /// both at 0, pos.y 300 gives floor 2, which goes to wapu2C; a following floor 3 then goes to
    /// wapuC, since 2 &gt; 0.
    /// </summary>
    public void OnWapu(Vector3 pos) {
            int floor = (int)(pos.y / 128f);
            pos.y -= 4f;

            if (wapu1Floor == floor) {
                wapuC.set(pos);
            } else if (wapu2Floor == floor || wapu2Floor <= wapu1Floor) {
                wapu2Floor = floor;
                wapu2C.set(pos);
            } else {
                wapu1Floor = floor;
                wapuC.set(pos);
            }
        
    }

    /// <summary>
    /// The mini summon plays at the start point raised by 24, and the enemy warp plays at the
    /// destination lowered by 35.
    /// </summary>
    public void OnEneWapu(Vector3 pos1,Vector3 pos2) {
        
        pos1.y += 24f;
        eneWapusyoukanMiniC.set(pos1);
        pos2.y -= 35f;
            if (eneWapuChange ) {
                eneWapuC.set(pos2);
            } else {
                eneWapu2C.set(pos2);
            }
            eneWapuChange = !eneWapuChange;
        
    }

    /// <summary>
    /// Uses the same two-slot floor choice as OnWapu, applied to the summon components.
    /// </summary>
    public void OnSyoukan(Vector3 pos) {

            int floor = (int)(pos.y / 128f);
            pos.y += 16f;
            if (syoukan1Floor == floor) {
                syoukanC.set(pos);
            } else if (syoukan2Floor == floor || syoukan2Floor <= syoukan1Floor) {
                syoukan2Floor = floor;
                syoukan2C.set(pos);
            } else {
                syoukan1Floor = floor;
                syoukanC.set(pos);
            }
        
    }

    public void OnSyoukan_YusyanoTe(Vector3 pos) {

            pos.y += 16f;
            syoukanYusyanoTeC.set(pos);
        
    }

    public void OnMiniSyoukan(Vector3 pos) {

            pos.y += 16f;
            syoukanMiniC.set(pos);
        
    }

    /// <summary>
    /// Coin count is 1 below 3, 2 from 3 up to 10, and 2 or 3 from 10 on (the upper bound of the
    /// integer Random.Range is exclusive), plus 6 for a chest. Once the count reaches 3 or more and
    /// the pool count is at least 15, it is cut to 3. A null GetObj result under the cap of 25
    /// skips that coin.
    /// </summary>
    public void OnGetCoin(Vector3 pos, BigDoubleGALBETIA coin,bool takarabako) {
        int n = 1;
        if (coin >=10) {
            n = Random.Range(2, 4);
        } else if (coin >= 3) {
            n = 2;
        }
        if (takarabako) {
            n += 6;
        }
        
            if (n >= 3 && PoolObjMana<GetCoin>.GetPoolCount() >= 15) {
                n = 3;
            }

            for (int i = 0; i < n; i++) {
                var gc=PoolObjMana<GetCoin>.GetObj(GetCoinP, effectObjLayerTF,25) as GetCoin;
                if (gc!=default) {
                    gc.onFunc(pos);
                }
                
            }
        

        pos.y += 15f;
        // The amount is shown as type 2 text, 15 units above the coins.
        OnDamegeText(coin, pos, 2);
    }

    /// <summary>
    /// Spawns 20 coins with x between lt.x and −2.5·lt.x and y up to 100 below the camera y shifted
    /// by −0.35·lt.y, under a pool cap of 35.
    /// </summary>
    public void OnKyuukyokuGetCoin() {
        int n = 20;
        Vector3 gpos = gameCamera.transform.position;
        Vector3 vcam = gpos;
        var lt = gameCamera.lt;
        float ltx = lt.x;
        vcam.y += -lt.y*0.35f;
            for (int i = 0; i < n; i++) {

                gpos.x = Random.Range(ltx, -ltx*2.5f);
                gpos.y = vcam.y + Random.Range(-100, 0);

                var gc = PoolObjMana<GetCoin>.GetObj(GetCoinP, effectObjLayerTF, 35) as GetCoin;

                if (gc != default) {
                    gc.onFuncTimeTobasi(gpos);
                }
            }
        
    }

    /// <summary>
    /// The loop index is passed to each item, so later items land farther right and start later;
    /// the sprite is copied from GetItemP.
    /// </summary>
    public void OnGetItem(Vector3 pos,int getItemTimes) {
        for (int i = 0; i < getItemTimes;i++) {
            var obj = PoolObjMana<GetItem>.GetObj(GetItemP, effectObjLayerTF) as GetItem;
                obj.onFuncItem(pos, i);
                obj.sr.sprite=GetItemP.sr.sprite;
        }
    }

    /// <summary>
    /// A single gold item whose start delay comes from deleyTimes.
    /// </summary>
    public void OnGetGoldItem(Vector3 pos,int deleyTimes) {
        var obj = PoolObjMana<GetItem>.GetObj(GeteColdItemP, effectObjLayerTF) as GetItem;
        obj.onFuncItem(pos, deleyTimes);
        obj.sr.sprite = GeteColdItemP.sr.sprite;
    }

    /// <summary>
    /// Types 0 and 1 use num1 (white or reddish), and any other type uses num2. The pool is tried
    /// first with cap 5. A second try with cap 10 runs for type 2, and for types 0 and 1 only when
    /// v is at least 62 units from that type's running position.
    /// </summary>
    public void OnDamegeText(BigDoubleGALBETIA damege,Vector2 v,int syu) {

        if (syu == 0) {
            // The running position moves before the distance test, so the test already includes v.
            // For example, (0,0) with v (200,0) becomes (100,0), a distance of 100, which is
            // allowed.
            textVtS0.x = textVtS0.x * 0.5f + v.x * 0.5f;
            textVtS0.y = textVtS0.y * 0.5f + v.y * 0.5f;
        } else if (syu == 1) {
            textVtS1.x = textVtS1.x * 0.5f + v.x * 0.5f;
            textVtS1.y = textVtS1.y * 0.5f + v.y * 0.5f;
        }
        var dt = PoolObjMana<DamegeText>.GetObj(Num1P, effectObjLayerTF, 5) as DamegeText;
        if (dt==default) {
                bool isOk = true;
                if (syu ==0) {
                    if(GALBETIAMath.getLen2(textVtS0,v)<62*62) {
                        isOk = false;
                    }
                    
                } else if (syu==1) {
                    if (GALBETIAMath.getLen2(textVtS1, v) < 62f * 62f) {
                        isOk = false;
                    }
                }
                if (isOk) {
                    dt = PoolObjMana<DamegeText>.GetObj(Num1P, effectObjLayerTF, 10) as DamegeText;
                }
            
        }
        if (dt != default) {
                int[] i= L.TaniA(damege);
                // When sumKETA is 90 or more, the index array from L.TaniA goes through
                // L.TaniASprit first.
                if (damege.sumKETA>=90) {
                   i= L.TaniASprit(i);
                }
            
                if (syu == 0) {
                dt.SetCount(i,num1, GALBETIAColor.c1111, v, fontNum01ZureX,1f);
                } else if(syu == 1) {
                dt.SetCount(i,num1, damageTextColorSyu1, v, fontNum01ZureX,  1f);
                } else {
                dt.SetCount(i,num2,  GALBETIAColor.c1111, v, fontNum2ZureX, 0.9f,1,0.55f);
                }
            
        }

    }

    Sprite[] num1,num2;

    /// <summary>
    /// The shared GALBETIATemp.dictStrSp is cleared and refilled, so the result holds only until
    /// the next user clears it; duplicate sprite names make Add throw ArgumentException.
    /// </summary>
    Dictionary<string, Sprite> GetSrpiteDict(List<Sprite> list) {
        var dic = GALBETIATemp.dictStrSp;
        dic.Clear();
        foreach (var sp in list) {
            dic.Add(sp.name, sp);
        }
        return dic;
    }

}
