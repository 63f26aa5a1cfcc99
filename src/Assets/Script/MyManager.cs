/*
 * Manages the player's units: one fixed pool of My objects holds soldiers spawned on per-type
 * timers, heroes summoned at a position, and units from timed skills, and each dead unit is moved
 * to a separate layer. Another component calls UPD every frame. After gameStart, UPD waits for
 * startDelay to run out, restores the units that saveFromAllSaveFunc packed, then advances the
 * spawn timers in batches of at least 0.075 seconds and runs any active summon skills. Live units
 * are children of myObjLayer, so the soldier count sent to the UI is that child count minus
 * heroTimes. Spawns read the item fields set by updateItem and the skill fields set by the on/off
 * methods, and setParame must supply per-type stats before the timers fire.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class MyManager : MonoBehaviour
{
    public MainGame mainC;
    public MainGameUI MainUIC;
    public Effect effectC;
    public Save2Mana save2Mana;
    public AudioMana seC;
    public ListSoldierContentMane listSoldierContentManeC;
    public EnemyFloorManager enemyFloorManager;

    public ParameMane parameMane;
    public KakeraParameMane kakeraParaMana;

    public Camera gameCamera;

    /// <summary>
    /// Set only by updateItem as 1 plus a percentage: a getPara(6, 0) of 25 gives 1.25.
    /// </summary>
    [HideInInspector]
    public float item6KaitanSpeed = 1f;
    [HideInInspector]
    public double item7BaersakaNouryoku = 1f;
    /// <summary>
    /// Number of live heroes. makeMy(Vector3) adds to it, deadMy takes from it, and gameReset
    /// zeroes it.
    /// </summary>
    private int heroTimes;

    /// <summary>
    /// Number of soldier types, taken from the parameter list in Awake; it is the length of every
    /// per-type array.
    /// </summary>
    private int mySyuTimesMax;

    /// <summary>
    /// Size of the unit pool. Each spawn loop scans only a prefix of it: 3300, 3450 or 3495 slots.
    /// </summary>
    private const int Max = 3500;

    /// <summary>
    /// Per-type switch for the spawn timers: 0 lets the timer run and 1 pauses it. Stored under
    /// "mOO".
    /// </summary>
    private int[] myONOFF;

    /// <summary>
    /// Base hero cap from setHeroOkTimes; GetHeroOKTimes adds the item and skill bonuses to it.
    /// </summary>
    private int heroOkTimes;
    /// <summary>
    /// Chances from 0 to 1, each compared against Random.value when a hero is summoned.
    /// </summary>
    private float berserkerKakuritu;
    private float mazinKakuritu;

    [HideInInspector]
    public int item33DouziSyoukan;
    [HideInInspector]
    public int item41MazinMukouDame;
    [HideInInspector]
    public float item45MazinSpeed;
    [HideInInspector]
    public float item42Wapu;
    [HideInInspector]
    public float item43WapuMazin;
    /// <summary>
    /// Chance, as a fraction, that a soldier timer restarts at 30% instead of near zero after it
    /// fires.
    /// </summary>
    private float item51BlackDopeing;
    [HideInInspector]
    public float item52allAttackMazin;
    /// <summary>
    /// Chance, as a fraction, that a fresh hero is placed beside an enemy instead of at the usual
    /// x.
    /// </summary>
    private float item53YuusyanoTe;

    /// <summary>
    /// Countdown in seconds to the next save of myONOFF. A positive value means a save is pending,
    /// and a negative value means idle.
    /// </summary>
    private float myONOFFSaveTime = -1f;

    /// <summary>
    /// Converts the percentage parameters to fractions by multiplying by 0.01; items 33, 41 and 45
    /// are kept as raw values. Call it again whenever those parameters change, because spawns read
    /// only these cached fields.
    /// </summary>
    public void updateItem()
    {
        item6KaitanSpeed = 1f + kakeraParaMana.getPara(6, 0) * 0.01f;
        item7BaersakaNouryoku = 1f + kakeraParaMana.getPara(7, 0) * 0.01f;
        item33DouziSyoukan = (int)kakeraParaMana.getPara(33, 0);
        mazinKakuritu = kakeraParaMana.getPara(40, 0) * 0.01f;
        item41MazinMukouDame = (int)kakeraParaMana.getPara(41, 0);
        item42Wapu = kakeraParaMana.getPara(42, 0) * 0.01f;
        item43WapuMazin = kakeraParaMana.getPara(43, 0) * 0.01f;
        item45MazinSpeed = kakeraParaMana.getPara(45, 0);
        item51BlackDopeing = kakeraParaMana.getPara(51, 0) * 0.01f;
        item52allAttackMazin = kakeraParaMana.getPara(52, 0) * 0.01f;
        item53YuusyanoTe = kakeraParaMana.getPara(53, 0) * 0.01f;
    }

    /// <summary>
    /// Seconds UPD waits after gameStart before it restores saved units. During this time no timers
    /// or skills run.
    /// </summary>
    private float startDelay = 0.26f;

    /// <summary>
    /// Sizes the per-type arrays from the parameter count and loads the stored on/off flags. Every
    /// timer starts at 0.01, not 0.
    /// </summary>
    private void Awake()
    {
        mySyuTimesMax = parameMane.dataMy.param.Count;
        timeMy = new float[mySyuTimesMax];
        myTimeMax = new float[mySyuTimesMax];
        myTimes = new int[mySyuTimesMax];
        myONOFF = ES2VarIro.LoadIntArray(mySyuTimesMax, "mOO");

        for (int i = 0; i < mySyuTimesMax; i++)
        {
            timeMy[i] = 0.01f;
        }
    }

    /// <summary>
    /// Creates the live and dead layer objects and the empty pool. It then replaces PMyC with an
    /// inactive copy whose Rigidbody2D and BoxCollider2D are destroyed, so every later Instantiate
    /// clones that copy, not the original assigned object.
    /// </summary>
    private void Start()
    {
        myObjLayer = new GameObject();
        myObjLayer.name = "myObj";

        myObjLayerDead = new GameObject();
        myObjLayerDead.name = "myDeadObj";

        heroTimes = 0;

        myFloorTiems = new int[EnemyFloorManager.floorMaxTimes];
        poolMyC = new My[Max];

        PMyC = Instantiate(PMyC);
        PMyC.gameObject.SetActive(false);
        Destroy(PMyC.gameObject.GetComponent<Rigidbody2D>());
        Destroy(PMyC.gameObject.GetComponent<BoxCollider2D>());
    }

    /// <summary>
    /// Re-arms the restore delay that UPD counts down.
    /// </summary>
    public void gameStart()
    {
        startDelay = 0.26f;
    }

    /// <summary>
    /// Packs live units into a flat double array in column order: ob[0] holds the count n, then n
    /// ids, n hp values, n atk values, n x positions and n floor bottoms. The array goes to
    /// DataVIro7.inst.myObjData, which UPD reads back after startDelay.
    /// </summary>
    public void saveFromAllSaveFunc()
    {
        // Thins large armies by tier. For example, 320 children become 256, and 180 become 162;
        // 100 or fewer are kept as they are.
        int tMonsuu = myObjLayer.transform.childCount;
        if (tMonsuu > 300)
        {
            tMonsuu = (int)(tMonsuu * 0.8f);
        }
        else if (tMonsuu > 200)
        {
            tMonsuu = (int)(tMonsuu * 0.85f);
        }
        else if (tMonsuu > 150)
        {
            tMonsuu = (int)(tMonsuu * 0.9f);
        }
        else if (tMonsuu > 100)
        {
            tMonsuu = (int)(tMonsuu * 0.95f);
        }

        // Holds the thinned count before the cap, because the 400 test below uses it.
        int tMonsuu2 = tMonsuu;

        // At most 230 units are written. For example, 256 becomes 230.
        if (tMonsuu > 230)
        {
            tMonsuu = 230;
        }

        // If fewer units qualify than tMonsuu, the unused slots stay 0. The restore in UPD skips
        // any entry whose hp is not above 0.
        double[] ob = new double[tMonsuu * 5 + 1];
        ob[0] = tMonsuu;

        int tInt = 0;

        // Once the thinned count reaches 400 (at least 500 children), units flagged kaidan are
        // left out as well.
        if (tMonsuu2 >= 400)
        {
            foreach (My my in poolMyC)
            {
                if (my != null)
                {
                    if (my.on && (!my.kaidan) && !my.dead)
                    {
                        if (tInt < tMonsuu)
                        {
                            ob[1 + tInt + tMonsuu * 0] =
                                my.myID;

                            ob[1 + tInt + tMonsuu] =
                                my.hp.getDouble_MaxValueIfInfinty();

                            ob[1 + tInt + tMonsuu * 2] =
                                my.atk.getDouble_MaxValueIfInfinty();

                            ob[1 + tInt + tMonsuu * 3] =
                                my.transform.position.x;

                            // Only the floor index is kept, as the bottom y of that floor (128
                            // units per floor), so restored units start at their floor's base.
                            ob[1 + tInt + tMonsuu * 4] =
                                my.currentFloorNum * 128;

                            tInt++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            foreach (My my in poolMyC)
            {
                if (my != null)
                {
                    if (my.on && !my.dead)
                    {
                        if (tInt < tMonsuu)
                        {
                            ob[1 + tInt + tMonsuu * 0] =
                                my.myID;

                            ob[1 + tInt + tMonsuu] =
                                my.hp.getDouble_MaxValueIfInfinty();

                            ob[1 + tInt + tMonsuu * 2] =
                                my.atk.getDouble_MaxValueIfInfinty();

                            ob[1 + tInt + tMonsuu * 3] =
                                my.transform.position.x;

                            ob[1 + tInt + tMonsuu * 4] =
                                my.currentFloorNum * 128;

                            tInt++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }

        DataVIro7.inst.myObjData = ob;
    }

    /// <summary>
    /// Takes every active unit out of play and clears the saved unit data. It then folds bestFloor
    /// into bestFloorSum and resets the per-type counts and timers.
    /// </summary>
    public void gameReset()
    {
        // Appends a marker to the check string before the reset work; a second and third marker
        // follow further down.
        mainC.mainParaMana.errorCheckStr169 += "f";
        for (int i = 0; i < poolMyC.Length; i++)
        {
            if (poolMyC[i] != null)
            {
                if (poolMyC[i].on)
                {
                    My tMyC = poolMyC[i];
                    tMyC.on = false;
                    tMyC.gameObject.SetActive(false);
                    // Parking units under the dead layer keeps myObjLayer.childCount equal to the
                    // live count.
                    tMyC.transform.parent = myObjLayerDead.transform;
                }
            }
        }

        // An empty array, not null: the restore in UPD then neither reads the stored file nor
        // finds entries to rebuild.
        DataVIro7.inst.myObjData = new double[0];
        mainC.mainParaMana.errorCheckStr169 += "1";

        // bestFloorSum keeps the larger of the two values, and bestFloor starts again at 1.
        if (DataVIro81Wrapper.bestFloor > DataVIro81Wrapper.bestFloorSum)
        {
            DataVIro81Wrapper.bestFloorSum = DataVIro81Wrapper.bestFloor;
        }
        DataVIro81Wrapper.bestFloor = 1;

        heroTimes = 0;

        for (int i = 0; i < mySyuTimesMax; i++)
        {
            myTimes[i] = 0;

            timeMy[i] = 0.01f;
        }

        listSoldierContentManeC.myTimeUpdate(timeMy, myTimeMax);

        MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);

        mainC.mainParaMana.errorCheckStr169 += "f";
    }

    /// <summary>
    /// Called when a unit dies. It first reparents the unit so the child count below no longer
    /// includes it. Ids from -5 to -1 are heroes. Ids 0 and up are soldier types whose per-type
    /// count drops. Ids below -5 only refresh the soldier count.
    /// </summary>
    public void deadMy(int myid, My c)
    {
        c.transform.parent = myObjLayerDead.transform;

        // Rebuilds the hero cap the same way GetHeroOKTimes does before it updates the display.
        if (myid >= -5 && myid <= -1)
        {
            heroTimes -= 1;

            int tHeroNum = heroOkTimes + item33DouziSyoukan;
            if (skillHeroMutekiOn)
            {
                tHeroNum += skillHeroMutekiZoukaDouzisyoukansu;
            }
            MainUIC.setHeroTimes(heroTimes, tHeroNum);
        }
        else
        {
            if (myid >= 0)
            {
                myTimes[myid] -= 1;
            }

            MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
        }
    }

    private dataMyPrame tLvMyHeroParame;
    private dataMyPrame[] tLvMyParame;

    public dataMyPrame getLvMyHeroParame()
    {
        return tLvMyHeroParame;
    }

    /// <summary>
    /// Returns 2 when a mazin chance is set, otherwise 1 when a berserker chance is set, otherwise
    /// 0. The mazin chance takes priority.
    /// </summary>
    public int getHeroBsakaMazinNum()
    {
        if (mazinKakuritu != 0)
        {
            return 2;
        }
        else
        if (berserkerKakuritu != 0)
        {
            return 1;
        }

        return 0;
    }

    public void setParame(dataMyPrame lvMyHeroParame)
    {
        tLvMyHeroParame = lvMyHeroParame;
    }

    /// <summary>
    /// Stores the per-type stat array and takes the spawn interval for this id from addTime. At
    /// level 1, the timer is seeded near the end. For example, an addTime of 10 gives 8.2 minus a
    /// random value up to 1.6, so the first spawn comes about 1.8 to 3.4 seconds later.
    /// </summary>
    public void setParame(dataMyPrame[] lvMyParame, int id)
    {
        tLvMyParame = lvMyParame;
        myTimeMax[id] = tLvMyParame[id].addTime;

        if (lvMyParame[id].lv == 1)
        {
            timeMy[id] = myTimeMax[id] * 0.82f - Random.Range(0f, 1.6f);
        }
    }

    /// <summary>
    /// Cap on live heroes: the base from setHeroOkTimes, plus item 33, plus the skill bonus while
    /// that skill is on.
    /// </summary>
    private int GetHeroOKTimes()
    {
        int tHeroNum = heroOkTimes + item33DouziSyoukan;
        if (skillHeroMutekiOn)
        {
            tHeroNum += skillHeroMutekiZoukaDouzisyoukansu;
        }
        return tHeroNum;
    }

    public void setHeroOkTimes(int t)
    {
        heroOkTimes = t;

        int tHeroNum = GetHeroOKTimes();
        MainUIC.setHeroTimes(heroTimes, tHeroNum);
    }

    /// <summary>
    /// Resends the hero count and cap to the UI, for example after the item or skill bonus changes.
    /// </summary>
    public void ReSetHeriOKTimes()
    {
        int tHeroNum = GetHeroOKTimes();

        MainUIC.setHeroTimes(heroTimes, tHeroNum);
    }

    public void setBerserkerKakuritu(float t)
    {
        berserkerKakuritu = t;
    }

    /// <summary>
    /// Flips a type between 0 and 1. Each call restarts a 10-second countdown, so a run of quick
    /// toggles leads to a single save in UPD.
    /// </summary>
    public void myOnOffFunc(int id)
    {
        if (myONOFF[id] == 0)
        {
            myONOFF[id] = 1;
        }
        else
        {
            myONOFF[id] = 0;
        }
        myONOFFSaveTime = 10f;
    }

    public int getMyOnOff(int id)
    {
        return myONOFF[id];
    }
    
    private void myONOFFSave()
    {
        ES2VarIro.Save(myONOFF, "mOO");
    }

    private float[] timeMy;
    private float[] myTimeMax;
    public My PMyC;
    private int[] myTimes;

    [HideInInspector]
    public GameObject myObjLayer;
    private GameObject myObjLayerDead;
    private My[] poolMyC;

    private bool skillDoping;
    private float skillDopingAddTimeBairitu;
    private float skillDopingSpeedBairitu;

    private bool skillWapu;
    private float skillWapuKakuritu;

    private bool skillHeroMutekiOn;
    private float skillHeroMutekiItibyouSyoukansuTime;
    private int skillHeroMutekiZoukaDouzisyoukansu;
    private float skillHeroMutekiItibyouSyoukansu;

    private float skillTibiYuusyaItibyouSyoukansuTime;
    private float skillTibiYuusyaItibyouSyoukansu;
    private float skillTibiYuusyaTime;
    private const float skillTibiYuusyaTimeMax = 60f;
    private bool skillTibiYuusyaiOn;

    /// <summary>
    /// Stores the time and speed multipliers and applies the speed multiplier to every unit under
    /// the live layer. Later spawns pick it up through the skillDoping checks in each makeMy.
    /// </summary>
    public void skillDopingOn(
        float skillDopingAddTimeBairitu,
        float skillDopingSpeedBairitu)
    {
        this.skillDopingAddTimeBairitu = skillDopingAddTimeBairitu;
        this.skillDopingSpeedBairitu = skillDopingSpeedBairitu;
        skillDoping = true;

        // Assumes every child of myObjLayer carries a My component.
        foreach (Transform c in myObjLayer.transform)
        {
            My myc = c.gameObject.GetComponent<My>();
            myc.skillDopingOn(skillDopingSpeedBairitu);
        }
    }

    public void skillDopingOff()
    {
        skillDoping = false;

        foreach (Transform c in myObjLayer.transform)
        {
            My myc = c.gameObject.GetComponent<My>();

            myc.skillDopingOff();
        }
    }

    /// <summary>
    /// While this is on, each timed soldier spawn has this chance of warping to the highest
    /// occupied floor with boosted stats.
    /// </summary>
    public void skillWapuOnFunc(float skillWapuKakuritu)
    {
        this.skillWapuKakuritu = skillWapuKakuritu;
        skillWapu = true;
    }

    public void skillWapuOffFunc()
    {
        skillWapu = false;
    }

    /// <summary>
    /// Raises the hero cap by the given amount and sets how many seconds the pointer must be held
    /// for each extra summon in UPD.
    /// </summary>
    public void skillHeroMutekiOnFunc(
        int skillHeroMutekiZoukaDouzisyoukansu,
        float skillHeroMutekiItibyouSyoukansu
    )
    {
        this.skillHeroMutekiZoukaDouzisyoukansu = skillHeroMutekiZoukaDouzisyoukansu;
        this.skillHeroMutekiItibyouSyoukansu = skillHeroMutekiItibyouSyoukansu;
        skillHeroMutekiOn = true;
    }

    public void skillHeroMutekiOffFunc()
    {
        skillHeroMutekiOn = false;
    }

    /// <summary>
    /// Starts a 60-second window in which UPD spawns one small unit every given number of seconds.
    /// The window restarts from 0 on each call.
    /// </summary>
    public void skillTibiYuusyaOnFunc(
        float skillTibiYuusyaItibyouSyoukansu
    )
    {
        this.skillTibiYuusyaItibyouSyoukansu = skillTibiYuusyaItibyouSyoukansu;
        skillTibiYuusyaiOn = true;
        skillTibiYuusyaTime = 0;
    }

    public void skillTibiYuusyaOffFunc()
    {
        skillTibiYuusyaiOn = false;
    }

    public bool isSkillDowahuOn()
    {
        return skillTibiYuusyaiOn;
    }

    /// <summary>
    /// Spawns one soldier of type id from the pool. A hp of 0 means a fresh timer spawn. A non-zero
    /// hp means a restored unit, whose hp and atk are then lowered to the saved values.
    /// </summary>
    void makeMy(int id, double hp = 0f, double atk = 0f, float x = 0, float y = 0)
    {
        Vector2 poss = GALBETIATemp.v21;

        // When x and y are both zero (or sum to zero), the unit uses the default position (350,
        // 0).
        if (x + y == 0)
        {
            poss.x = 350;
            poss.y = 0;
        }
        else
        {
            poss.x = x;
            poss.y = y;
        }

        int tKai = 0;

        int tSBFloor = enemyFloorManager.activeFloorMin;

        bool wapuMakeMazu = false;
        // Warp spawn: y becomes the bottom of floor bestFloor - 1, which is the highest occupied
        // floor.
        if (hp == 0f
            && skillWapu
            && skillWapuKakuritu > Random.value)
        {
            poss.y = (DataVIro81Wrapper.bestFloor - 1) * 128;
            tKai = (int)(poss.y / 128f);

            // Odd floors put the spawn on the negative-x side and even floors on the positive
            // side. For example, floor 3 gives an x around -115, within ±19.5.
            int tMuki = 1;
            if (tKai % 2 != 0)
            {
                tMuki = 1;
            }
            else
            {
                tMuki = -1;
            }

            poss.x = (115 + Random.Range(-19.5f, 19.5f)) * -tMuki;

            effectC.OnWapu(poss);

            // Lifts the unit 10 to 40 units above the floor bottom.
            poss.y = poss.y + Random.Range(10f, 40f);
            wapuMakeMazu = true;
        }
        else if (hp == 0f
            && tSBFloor != 0)
        {
            // When activeFloorMin is non-zero, fresh spawns enter at that floor instead of the
            // default position, with the same side and height rules as the warp.
            poss.y = tSBFloor * 128;
            tKai = (int)(poss.y / 128f);

            int tMuki = 1;
            if (tKai % 2 != 0)
            {
                tMuki = 1;
            }
            else
            {
                tMuki = -1;
            }

            poss.x = (115 + Random.Range(-19.5f, 19.5f)) * -tMuki;

            effectC.OnWapu(poss);

            poss.y = poss.y + Random.Range(10f, 40f);
        }
        else
        {
            tKai = (int)(poss.y / 128f);
        }

        // Rejects floors below 0 and floors above bestFloor; bestFloor itself, one above the
        // highest occupied floor, is still allowed.
        if (tKai < 0)
        {
            return;
        }

        if (tKai > DataVIro81Wrapper.bestFloor)
        {
            return;
        }

        // At most 175 live units of each type.
        if (id >= 0 && myTimes[id] >= 175)
        {
            return;
        }

        My tMyC = null;
        // Takes the first empty slot, which gets a new instance, or the first inactive one, which
        // is reused. Instantiated units stay in the pool for good. If neither is found within 3300
        // slots, nothing spawns.
        for (int i = 0; i < 3300; i++)
        {
            if (poolMyC[i] == null)
            {
                tMyC = Instantiate(PMyC, poss, Quaternion.identity, myObjLayer.transform);
                tMyC.gameObject.name = GALBETIAStrBuffer.my;
                poolMyC[i] = tMyC;
                break;
            }
            else if (poolMyC[i].on == false)
            {
                tMyC = poolMyC[i];
                tMyC.transform.parent = myObjLayer.transform;
                break;
            }
        }

        if (tMyC == null)
        {
            return;
        }

        // Stats come from the per-type array given to setParame, so it must be set for this id.
        tMyC.setData(poss, tKai, tLvMyParame[id], false, false, false);
        if (id >= 0)
        {
            myTimes[id] += 1;
        }

        // Saved values only ever lower the fresh stats. NaN or infinite saves are ignored.
        if (hp != 0f)
        {
            if (double.IsNaN(hp) == false && double.IsInfinity(hp) == false
                 && tMyC.hp > hp)
            {
                tMyC.hp.set(hp);
            }
            if (double.IsNaN(atk) == false && double.IsInfinity(atk) == false
                && tMyC.atk > atk)
            {
                tMyC.atk.set(atk);
            }
        }

        // A warped soldier gets 8 times its hp and 1.5 times its attack.
        if (wapuMakeMazu)
        {
            tMyC.hp.kakeru(8);
            tMyC.atk.kakeru(1.5);
        }

        if (skillDoping)
        {
            tMyC.skillDopingOn(skillDopingSpeedBairitu);
        }

        MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
    }

    /// <summary>
    /// Summons a hero at a position: a pointer summon when hp is 0, or a restored hero otherwise.
    /// The hero cap and the floor checks apply to both, so restored heroes beyond the cap are
    /// dropped with a warning.
    /// </summary>
    public void makeMy(Vector3 mPos, double hp = 0, double atk = 0,
        bool se = false
    )
    {
        int tHeroOKTimes = GetHeroOKTimes();

        // Snaps a fresh summon low on its floor. For example, y 356 (100 into floor 2) drops by 50
        // to 306.
        if (mPos.y % 128f > 48f && hp == 0)
        {
            mPos.y -= ((mPos.y % 128f) - 48f) - 2f;
        }

        int tKai = (int)(mPos.y / 128f);

        if (tKai < 0)
        {
            return;
        }

        // Floors up to and including bestFloor are accepted.
        if (tKai >= (DataVIro81Wrapper.bestFloor + 1))
        {
            return;
        }

        int tSBFloor = enemyFloorManager.activeFloorMin;

        // Floors below activeFloorMin show a warning and are refused.
        if(tKai < tSBFloor)
        {
            MainUIC.setKeikoku(
                L.gTMP("封印した階には召喚できませ！")
            );
            return;
        }

        // Refuses the summon once the live hero count reaches the cap.
        if (heroTimes > (tHeroOKTimes - 1))
        {
            MainUIC.setKeikoku(
                L.gTMP("召喚レベルがたりません！")
            );
            return;
        }

        if (hp == 0)
        {
            int tEFMax = enemyFloorManager.activeFloorMax;

            // Fresh summons above floor 0 must be below activeFloorMax. For example, with a max of
            // 5, floors 1 to 4 and floor 0 pass.
            if (tEFMax - 1 < tKai && tKai >= 1)
            {
                return;
            }

            // Adds up to ±7 of vertical jitter, then clamps y to stay 1 unit inside the floor's
            // 128-unit band.
            mPos.y += Random.Range(-7f, 7f);

            if (mPos.y < (tKai * 128) + 1)
            {
                mPos.y = (tKai * 128) + 1;
            }
            else if (mPos.y > ((tKai + 1) * 128) - 1)
            {
                mPos.y = ((tKai + 1) * 128) - 1;
            }

            int tMuki = 1;
            if (tKai % 2 != 0)
            {
                tMuki = 1;     
            }
            else
            {
                tMuki = -1;
            }

            // With chance item53, the hero is placed 5 to 30 units behind the first active enemy
            // on its floor. If that floor has no active enemy, it falls back to the normal
            // placement.
            bool tYusyanoTeOn = false;
            if(Random.value < item53YuusyanoTe)
            {
                tYusyanoTeOn = true;
            }

            if(tYusyanoTeOn)
            {
                bool[] tEnemyObjOn = enemyFloorManager.enemyObjOn[tKai];
                bool tOKFloor = false;
                for (int q = 0; q < tEnemyObjOn.Length; q++)
                {
                    if(tEnemyObjOn[q])
                    {
                        Vector3 tPos3 = enemyFloorManager.enemyObjC[tKai][q].transform.localPosition;
                        float tPosX = tPos3.x;
                        mPos.x = tPosX - Random.Range(5f, 30f) * tMuki;
                        effectC.OnSyoukan_YusyanoTe(mPos);
                        tOKFloor = true;
                        break;
                    }
                }
                if(!tOKFloor)
                {
                    tYusyanoTeOn = false;
                }
            }

            if (!tYusyanoTeOn)
            {
                // Random.Range on ints excludes the maximum, so the offset runs from -15 to 14.
                mPos.x = (115 + Random.Range(-15, 15)) * -tMuki;
                effectC.OnSyoukan(mPos);
            }
        }

        My tMyC = null;
        // Same slot search as the soldier path, over the first 3450 slots.
        for (int i = 0; i < 3450; i++)
        {
            if (poolMyC[i] == null)
            {
                tMyC = Instantiate(PMyC, mPos, Quaternion.identity, myObjLayer.transform);
                tMyC.gameObject.name = GALBETIAStrBuffer.my;
                poolMyC[i] = tMyC;
                break;
            }
            else if (poolMyC[i].on == false)
            {
                tMyC = poolMyC[i];
                tMyC.transform.parent = myObjLayer.transform;
                break;
            }
        }

        if (tMyC == null)
        {
            return;
        }

        DataVIro81Wrapper.heroMakeSum++;

        if (hp != 0)
        {
            tMyC.setData(mPos, tKai, tLvMyHeroParame, false, false, false);
            if (double.IsNaN(hp) == false && double.IsInfinity(hp) == false
                 && tMyC.hp > hp)
            {
                tMyC.hp.set(hp);
            }
            if (double.IsNaN(atk) == false && double.IsInfinity(atk) == false
                && tMyC.atk > atk)
            {
                tMyC.atk.set(atk);
            }
        }
        else
        {
            if (se)
            {
                seC.syoukan();
            }
            // Makes two separate draws, so the mazin chance applies only when the berserker draw
            // fails. For example, 0.2 and 0.1 give an overall mazin chance of 0.08.
            if (Random.value < berserkerKakuritu)
            {
                tMyC.setData(mPos, tKai, tLvMyHeroParame, false, true, false);
            }
            else if (Random.value < mazinKakuritu)
            {
                tMyC.setData(mPos, tKai, tLvMyHeroParame, false, false, true);
            }
            else
            {
                tMyC.setData(mPos, tKai, tLvMyHeroParame, false, false, false);
            }
        }

        if (skillDoping)
        {
            tMyC.skillDopingOn(skillDopingSpeedBairitu);
        }

        // The cap sent to the UI is the value read before this summon.
        heroTimes += 1;
        MainUIC.setHeroTimes(heroTimes, tHeroOKTimes);
    }

    /// <summary>
    /// Spawns a small unit for the timed skill. It uses the hero stats but does not count toward
    /// heroTimes or any soldier-type count.
    /// </summary>
    public void makeMy_dowahu(Vector3 mPos)
    {
        int tKai = (int)(mPos.y / 128f);

        if (tKai < 0)
        {
            return;
        }

        if (tKai > DataVIro81Wrapper.bestFloor)
        {
            return;
        }

        // Jitters y by ±5 and clamps only the lower edge. For example, a floor bottom of 384
        // becomes 379 to 389, then at least 385.
        mPos.y += Random.Range(-5f, 5f);

        if (mPos.y < (tKai * 128) + 1)
        {
            mPos.y = (tKai * 128) + 1;
        }

        int tMuki = 1;
        if (tKai % 2 != 0)
        {
            tMuki = 1;
        }
        else
        {
            tMuki = -1;
        }

        // The x is 11.5 units closer to the centre than a normal hero's.
        mPos.x = (115 - 11.5f + Random.Range(-15, 15)) * -tMuki;

        effectC.OnMiniSyoukan(mPos);

        My tMyC = null;
        for (int i = 0; i < 3495; i++)
        {
            if (poolMyC[i] == null)
            {
                tMyC = Instantiate(PMyC, mPos, Quaternion.identity, myObjLayer.transform);
                tMyC.gameObject.name = GALBETIAStrBuffer.my;
                poolMyC[i] = tMyC;
                break;
            }
            else if (poolMyC[i].on == false)
            {
                tMyC = poolMyC[i];
                tMyC.transform.parent = myObjLayer.transform;
                break;
            }
        }

        if (tMyC == null)
        {
            return;
        }

        // Has 1 hp and an attack of six times the hero attack plus 1000.
        tMyC.setData(mPos, tKai, tLvMyHeroParame, true, false, false);
        tMyC.hp.set(1);
        tMyC.atk.set(tLvMyHeroParame.atk);
        tMyC.atk.kakeru(6);
        tMyC.atk.plu(1000);

        if (skillDoping)
        {
            tMyC.skillDopingOn(skillDopingSpeedBairitu);
        }

        MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
    }

    [HideInInspector]
    public int[] myFloorTiems;

    /// <summary>
    /// Recounts live units per floor into myFloorTiems. It skips units flagged kaidan or dead, and
    /// raises bestFloor to one more than the highest occupied floor. Each currentFloorNum must be
    /// below floorMaxTimes.
    /// </summary>
    public void ManaCollider2(bool[] floorOnEnemy)
    {
        int tMax = myFloorTiems.Length;
        for (int i = 0; i < tMax; i++)
        {
            myFloorTiems[i] = 0;
        }
        int tMaxFloor = enemyFloorManager.activeFloorMax;

        if (DataVIro81Wrapper.bestFloor > tMaxFloor)
        {
            tMaxFloor = DataVIro81Wrapper.bestFloor;
        }

        foreach (My my in poolMyC)
        {
            if (my != null)
            {
                if (my.on)
                {
                    if (my.kaidan || my.dead)
                    {
                        continue;
                    }

                    int tFloor = my.currentFloorNum;
                    myFloorTiems[tFloor] += 1;

                    if ((tFloor + 1) > DataVIro81Wrapper.bestFloor)
                    {
                        DataVIro81Wrapper.bestFloor = (tFloor + 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Last bestFloor sent to the UI, so the UI is refreshed only on change.
    /// </summary>
    int tempBestFloor;

    /// <summary>
    /// Time since the last timer batch, and the time collected for that batch; doping scales the
    /// collected time.
    /// </summary>
    float addMaxLimitTime = 0;
    float addTime;

    /// <summary>
    /// Per-frame step. It returns early while the game is not started, is paused, or is waiting on
    /// a quest. The on/off save still runs when the debug switch turns spawning off.
    /// </summary>
    public void UPD()
    {
        if (!mainC.gameStartOn || mainC.pouse)
        {
            return;
        }

        if (mainC.kuestMana.kuestuStartMati)
        {
            return;
        }

        if (tempBestFloor != DataVIro81Wrapper.bestFloor)
        {
            tempBestFloor = DataVIro81Wrapper.bestFloor;
            MainUIC.setBestFloor(DataVIro81Wrapper.bestFloor);
        }

        if(myONOFFSaveTime > 0)
        {
            myONOFFSaveTime -= Time.deltaTime;
            if (myONOFFSaveTime <= 0)
            {
                myONOFFSave();
                myONOFFSaveTime = -10;
            }
        }

        if (DebugMana.inst.isDebugDisabledSyutugen)
        {
            return;
        }

        // Returns every frame until the delay runs out, and restores saved units on the frame it
        // does.
        if (startDelay > 0f)
        {
            startDelay -= Time.deltaTime;

            if (startDelay <= 0f)
            {
                double[] ob = DataVIro7.inst.myObjData;
                if (ob == null)
                {
                    // With nothing in memory, reads the stored copy once and deletes it, so it is
                    // not restored again.
                    ob = DataVIro7.inst.myObjData = ES2VarIro.LoadDoubleArray(0, "m5ob");
                    ES2Sousa.Delete("m5ob");
                }
                if (ob != null)
                {
                    if (ob.Length > 1)
                    {
                        // Reads the column layout written by saveFromAllSaveFunc; += onto the new
                        // zeroed arrays acts as plain assignment.
                        int tMonsuu = (int)ob[0];

                        int[] IntValue = new int[tMonsuu];
                        double[] DoubleValue = new double[tMonsuu];
                        double[] DoubleValue1 = new double[tMonsuu];
                        float[] XValue = new float[tMonsuu];
                        float[] YValue = new float[tMonsuu];

                        for (int i = 0; i < tMonsuu; i++)
                        {
                            IntValue[i] += (int)ob[i + 1 + tMonsuu * 0];
                            DoubleValue[i] += ob[i + 1 + tMonsuu];
                            DoubleValue1[i] += ob[i + 1 + tMonsuu * 2];
                            XValue[i] += (float)ob[i + 1 + tMonsuu * 3];
                            YValue[i] += (float)ob[i + 1 + tMonsuu * 4];
                        }

                        int MAX1 = IntValue.Length;
                        for (int i = 0; i < MAX1; i++)
                        {
                            if (DoubleValue[i] > 0)
                            {
                                float tY = YValue[i];
                                // Negative ids go through the hero path and the rest through the
                                // soldier-type path.
                                if (IntValue[i] <= -1)
                                {
                                    makeMy(
                                        new Vector3(XValue[i], tY),
                                       DoubleValue[i],
                                       DoubleValue1[i],
                                       false
                                    );
                                }
                                else
                                {
                                    makeMy(
                                        IntValue[i],
                                       DoubleValue[i],
                                       DoubleValue1[i],
                                       XValue[i],
                                       tY
                                    );
                                }

                                // Counts restored floors toward bestFloor before ManaCollider2
                                // next runs.
                                int tFloor = (int)((tY) / 128f);
                                if ((tFloor + 1) > DataVIro81Wrapper.bestFloor)
                                {
                                    DataVIro81Wrapper.bestFloor = (tFloor + 1);
                                }
                            }
                        }
                    }
                }

                int haveHeroOKTimes = GetHeroOKTimes();
                MainUIC.setHeroTimes(heroTimes, haveHeroOKTimes);
                MainUIC.setSoldierTimes(myObjLayer.transform.childCount - heroTimes);
            }
            return;
        }

        // Doping scales the time collected for soldier timers only.
        if (skillDoping)
        {
            addTime += (Time.deltaTime * skillDopingAddTimeBairitu);
        }
        else
        {
            addTime += Time.deltaTime;
        }

        addMaxLimitTime += Time.deltaTime;
        // Timers advance in batches of at least 0.075 seconds, and each type can spawn at most
        // once per batch, however far past its interval the timer runs.
        if (addMaxLimitTime >= 0.075f)
        {
            for (int i = 0; i < mySyuTimesMax; i++)
            {
                if (tLvMyParame[i].lv == 0)
                {
                    continue;
                }

                // Types at level 0 and types switched off keep their timers frozen.
                if (myONOFF[i] != 0)
                {
                    continue;
                }

                timeMy[i] += addTime;

                if (timeMy[i] > myTimeMax[i])
                {
                    // With chance item51, the timer restarts at 30% of the interval.
                    if (Random.value < item51BlackDopeing)
                    {
                        timeMy[i] = myTimeMax[i] * 0.3f;
                    }
                    else
                    {
                        // Otherwise the timer restarts at a random value below the smaller of 0.5
                        // seconds and 7.5% of the interval. For example, an interval of 4 gives a
                        // value below 0.3.
                        float tRandomMax = 0.5f;
                        if (tRandomMax > myTimeMax[i] * 0.075f)
                        {
                            tRandomMax = myTimeMax[i] * 0.075f;
                        }

                        timeMy[i] = Random.Range(0, tRandomMax);
                    }

                    makeMy(i);
                }
            }

            listSoldierContentManeC.myTimeUpdate(timeMy, myTimeMax);

            addTime = 0;
            addMaxLimitTime = 0;
        }

        // While the skill is on and the pointer is held, one hero is summoned at the pointer each
        // time the interval passes.
        if (skillHeroMutekiOn
            && mainC.mouseDown)
        {
            skillHeroMutekiItibyouSyoukansuTime += Time.deltaTime;

            if (skillHeroMutekiItibyouSyoukansuTime
                > skillHeroMutekiItibyouSyoukansu)
            {
                Vector3 mousePosition = Input.mousePosition;
                mousePosition.z = 10f;
                mousePosition = gameCamera.ScreenToWorldPoint(mousePosition);
                // Only pointer positions with x between -210 and 210 and y above 0 are used. The
                // counter resets either way.
                if (mousePosition.x > -(210) && mousePosition.x < (210)
                    && mousePosition.y > 0
                )
                {
                    makeMy(mousePosition,
                        0d, 0d, true);
                }

                skillHeroMutekiItibyouSyoukansuTime = 0;
            }
        }

        // During the 60-second window, spawns a small unit on the highest occupied floor every
        // interval; the skill then switches itself off.
        if (skillTibiYuusyaiOn)
        {
            skillTibiYuusyaTime += Time.deltaTime;

            if (skillTibiYuusyaTime
                < skillTibiYuusyaTimeMax)
            {
                skillTibiYuusyaItibyouSyoukansuTime += Time.deltaTime;

                if (skillTibiYuusyaItibyouSyoukansuTime
                    > skillTibiYuusyaItibyouSyoukansu)
                {
                    Vector3 mousePosition = GALBETIATemp.v31;
                    mousePosition.y =
                        (DataVIro81Wrapper.bestFloor - 1) * 128;

                    makeMy_dowahu(mousePosition);

                    skillTibiYuusyaItibyouSyoukansuTime = 0;
                }
            }
            else
            {
                skillTibiYuusyaiOn = false;
            }
        }
    }
}
