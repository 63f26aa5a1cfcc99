/*
 * Loads and ticks several persisted data singletons. Awake runs the static setup, has each manager
 * run dataLoad_dataRefactoring, binds the serialized wrapper to DataVIro81Wrapper.inst if none is
 * set, then calls the fast-save methods. Update runs ItemFuncExtends.init once, after at least one
 * second has passed and firstLoad.firstInit2Init is true, and calls UPD on the data singletons
 * every frame. kyouseiDataReset clears run progress, carries current values into cumulative ones,
 * and requests delayed saves.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;

public class SaveDataVIroMana : MonoBehaviour
{
    public StaticMana staticMana;
    public DataVIro81Wrapper dataVIro81Wrapper;
    public KuesutoMana kuesutoMana;
    public AudioMana audioMana;
    public Save2Mana save2Mana;
    public MyManager myManager;
    public ParameMane parameMana;
    public SoldierSkillMana soldierSkillMana;
    public FirstLoad firstLoad;

    /// <summary>
    /// Once true, the timed init block in Update is skipped for good.
    /// </summary>
    public bool itemHikitugiInit;

    public KakeraParameMane kakeraParaMana;

    /// <summary>
    /// Counts down in seconds from 1.
    /// </summary>
    float ItemFuncInitTimer = 1;

    public SaveDataVIroMana()
    {
    }

    void Awake()
    {
        InitInstMana.StaticInit();

        kuesutoMana.dataLoad_dataRefactoring();
        audioMana.dataLoad_dataRefactoring();
        parameMana.dataLoad_dataRefactoring();
        soldierSkillMana.dataLoad_dataRefactoring();
        DataVIro13.inst.dataLoad_dataRefactoring();

        // An instance that is already registered is kept, and the serialized field is used only
        // when none exists.
        if (DataVIro81Wrapper.inst == null)
        {
            DataVIro81Wrapper.inst = dataVIro81Wrapper;
        }

        DataVIro81Wrapper.inst.dataLoad_dataRefactoring();
        
        DataVIro7.inst.FastSaveIFDelayTime();
        DataVIro13.inst.FastSaveIFDelayTime();
        DataVIro81.inst.FastSave_IFDelayTime();
    }

    void Update()
    {
        //ItemFuncExtends.init関数の中でItemが生成されているので、その後に
        if (itemHikitugiInit == false)
        {
            ItemFuncInitTimer -= Time.deltaTime;
            // At 60 fps the timer reaches zero after about 60 frames. It keeps falling while
            // firstInit2Init is false, so init runs on the first frame after one second in which
            // the flag is true.
            if (ItemFuncInitTimer <= 0)
            {
                if (firstLoad.firstInit2Init)
                {
                    ItemFuncInitTimer -= Time.deltaTime;
                    ItemFuncExtends.init();

                    // Needs DebugMana.inst to have been set by InitInst before this frame.
                    if (DebugMana.inst.isDebugOutPutPlayerData)
                    {
                        Debug.Log("以下コメント解除で全データ出力");
                        Debug.Log("--------全データ出力:ここまでに引き継ぎに必要なデータを全部ださせる--------");
                        Debug.Log("----------変更があった(DlaySaveTimerがある)のは全部ここまでに保存させる----------");
                        Debug.Log("---------------------------------------OutPut1");
                        OutPutData.OutPut();
                        Debug.Log("---------------------------------------");
                    }

                    itemHikitugiInit = true;
                }
            }
        }

        DataVIro7.inst.UPD();
        DataVIro13.inst.UPD();
        DataVIro73.inst.UPD();
        DataVIro81.inst.UPD();
        // DataVIroIranai is ticked only after LoadOn becomes true.
        if (DataVIroIranai.LoadOn)
        {
            DataVIroIranai.Inst.UPD();
        }
    }

    public void kyouseiDataReset()
    {
        // Sets coins to parameter 36 of kakeraParaMana, rounded down.
        DataVIro7.inst.coinExp.set(Math.Floor(kakeraParaMana.getPara(36, 0)));

        // Adds the running total to the lifetime total before zeroing it, so no coins are lost.
        DataVIro7.inst.coinRuikeiSumExp.plu(DataVIro7.inst.coinRuikeiExp);
        DataVIro7.inst.coinRuikeiExp.set(0);

        DataVIro81Wrapper.playTimeSum += DataVIro81Wrapper.playTime;
        DataVIro81Wrapper.playTime = 0;
        DataVIro81Wrapper.resetTimes += 1;
        DataVIro81Wrapper.gameResetVarInt = VerasionMana.currentVarInt;

        // Thirteen skill levels, all zero except the first, which starts at 1.
        DataVIro7.inst.heroSkillLV = new int[13];
        DataVIro7.inst.heroSkillLV[0] = 1;
        // Keeps the array length but sets every level to zero.
        DataVIro7.inst.lvMy = new int[DataVIro7.inst.lvMy.Length];
        DataVIro7.inst.myObjData = new double[0];

        // bestFloorSum holds the highest floor reached, not a sum. With bestFloor 40 and
        // bestFloorSum 25 it becomes 40, but with bestFloor 20 it stays 25.
        if (DataVIro81Wrapper.bestFloor > DataVIro81Wrapper.bestFloorSum)
        {
            DataVIro81Wrapper.bestFloorSum = DataVIro81Wrapper.bestFloor;
        }
        DataVIro81Wrapper.bestFloor = 1;
        DataVIro81Wrapper.getItemBestFloor = 0;
        // Slot 16 is read before it is zeroed, so its value moves into slot 17. Slots 18 and 19
        // below work the same way.
        DataVIro81Wrapper.inst.setGEI_NotSave(17, DataVIro81Wrapper.inst.getGEI(16) + DataVIro81Wrapper.inst.getGEI(17));
        DataVIro81Wrapper.inst.setGEI_NotSave(16, 0);

        DataVIro81Wrapper.inst.setGEI_NotSave(19, DataVIro81Wrapper.inst.getGEI(18) + DataVIro81Wrapper.inst.getGEI(19));
        DataVIro81Wrapper.inst.setGEI_NotSave(18, 0);

        DataVIro81Wrapper.inst.setGEI_NotSave(9, 0);
        DataVIro81Wrapper.inst.setGEI_NotSave(10, 0);
        DataVIro81Wrapper.inst.setGEI_NotSave(11, 0);
        DataVIro81Wrapper.inst.setGEI_NotSave(12, 0);
        DataVIro81Wrapper.inst.setGEI_NotSave(13, 0);

        DataVIro81.inst.kidouBonusCoin.set(0);
        for (int i = 0; i < DataVIro73.inst.notGetItemData.Length; i++)
        {
            DataVIro73.inst.notGetItemData[i] = 0;
        }
        DataVIro81Wrapper.notGetItemTimes = 0;

        DataVIro7.inst.kuesutoOn[3] = 0;

        // Replaced with a zeroed array of length floorMaxTimes.
        DataVIro13.inst.enemyDropItemInfo = new int[EnemyFloorManager.floorMaxTimes];

        // The changes above are saved only by these delayed save requests, which use staggered
        // delays.
        DataVIro7.inst.DelaySAVE(0.1f);
        DataVIro13.inst.DelaySAVE();
        DataVIro81.inst.DelaySAVE(0.3f);
    }
}
