/*
 * Holds the soldier and hero sprites. Start slices the Inspector's flat soldier array into groups
 * of 11, one group per soldier ID. getSoldier returns either a whole group or a single frame from
 * it.
 */
using UnityEngine;

//ヒーローやソルジャーの画像データをもってる

public class HeroGraMane : MonoBehaviour
{
    public ParameMane parameManeC;
    public Sprite[] soldierInspectorDirect;
    [HideInInspector]
    private Sprite[][] soldier;//ゲーム中常に表示される
    public Sprite[] hero;
    public Sprite[] hero2;
    public Sprite[] hero3;

    void Start()
    {
        int paraCount = parameManeC.dataMy.param.Count;
        soldier = new Sprite[paraCount][];

        // The loop count comes from lvMy, not from paraCount, so it may not fill every row of
        // soldier.
        for (int i = 0; i < DataVIro7.inst.lvMy.Length; i++)
        {
            Sprite[] spriteTemp = new Sprite[11];
            soldier[i] = spriteTemp;
            for (int n = 0; n < 11; n++)
            {
                // Soldier i uses entries i*11 to i*11+10; soldier 2 starts at entry 22.
                spriteTemp[n] = soldierInspectorDirect[i * 11 + n];
            }
        }
    }

    public Sprite[] getSoldier(int myid)
    {
        return soldier[myid];
    }
    public Sprite getSoldier(int myid, int num)
    {
        return soldier[myid][num];
    }
}
