/*
 * Runs four timed skills, each on one timer. A learned skill that is not recovering starts when
 * its button is pressed, Update counts its timer down, and at zero the effect is switched off and
 * the timer is refilled with the recovery time. skillDataSyori packs the on flags as bits into gei
 * 9 and keeps the timers in gei 10 to 13; gameStart reads them back and reapplies effects that
 * were running. Item bonuses come from updateItem and are read when a skill starts.
 */
using TMPro;
using UnityEngine;

// 実行スキル（0:ドーピング 1:ワープ 2:勇者連続召喚 3:黄金化）
// スキルボタンで発動 → 効果時間が終わると回復時間に入り、回復したらまた使える
// ON/OFFと残り時間は gei[9]（スキルONOFFx4）と gei[10..13]（スキル時間1..4）に入れる
public class ZikkouSkillManager : MonoBehaviour
{
    public MainGame mainC;
    public TextMeshProUGUI[] skillTimeText;//スキルボタンの残り時間

    const int skillMax = 4;
    //ParameMane.getSkillParame のスキルID
    readonly int[] skillParameID = { 6, 7, 8, 9 };
    //効果時間をのばす塔のかけら
    readonly int[] skillTimeItemID = { 10, 12, 14, 16 };
    //効果を上げる塔のかけら(%)
    readonly int[] skillKoukaItemID = { 11, 13, 15, 17 };
    const float skillKaihukuTime = 600f;//回復時間

    bool[] skillOn = new bool[skillMax];
    float[] skillTime = new float[skillMax];//ON:効果の残り OFF:回復の残り
    /// <summary>
    /// Extra effect seconds for each skill from its duration item, filled by updateItem.
    /// </summary>
    float[] itemSkillTime = new float[skillMax];
    /// <summary>
    /// Strength multiplier per skill, 1 plus the item percent / 100, so an item value of 20 gives
    /// 1.2; it is 0 until updateItem has run.
    /// </summary>
    float[] itemSkillKouka = new float[skillMax];
    float itemSkillTimeP;//アイテム9 スキル時間%
    float itemKaihukuP;//アイテム8 スキル回復時間%
    /// <summary>
    /// Last whole-second count written to each button; -1 makes the first Update write the text.
    /// </summary>
    int[] tempHyoujiTime = new int[skillMax];

    public void gameStart()
    {
        //-1なら未使用（スキル関係はここで初期化）
        int onoff = (int)DataVIro81Wrapper.inst.getGEI(9);
        if (onoff < 0)
        {
            onoff = 0;
        }
        for (int i = 0; i < skillMax; i++)
        {
            skillTime[i] = (float)DataVIro81Wrapper.inst.getGEI(10 + i);
            // Bit i of onoff marks skill i as on, but only if its saved time is still above 0; for
            // example, onoff 5 (binary 101) turns on skills 0 and 2.
            skillOn[i] = (onoff & (1 << i)) != 0 && skillTime[i] > 0;
            if (skillTime[i] < 0)
            {
                skillTime[i] = 0;
            }
            tempHyoujiTime[i] = -1;
            if (skillOn[i])
            {
                // Reapplies the effect of a skill that was running when saved, keeping its
                // remaining time.
                skillOnFunc(i);
            }
        }
        skillDataSyori();
    }

    public void gameReset()
    {
        mainC.mainParaMana.errorCheckStr169 += "h";
        for (int i = 0; i < skillMax; i++)
        {
            // Effects are switched off first, then every timer is zeroed, so recovery is cleared
            // as well.
            if (skillOn[i])
            {
                skillOn[i] = false;
                skillOffFunc(i);
            }
            skillTime[i] = 0;
        }
        skillDataSyori();
        mainC.mainParaMana.errorCheckStr169 += "h";
    }

    public void updateItem()
    {
        for (int i = 0; i < skillMax; i++)
        {
            itemSkillTime[i] = mainC.parameMane.kakeraParaMana.getPara(skillTimeItemID[i], 0);
            itemSkillKouka[i] = 1 + mainC.parameMane.kakeraParaMana.getPara(skillKoukaItemID[i], 0) * 0.01f;
        }
        itemSkillTimeP = mainC.parameMane.kakeraParaMana.getPara(9, 0);
        itemKaihukuP = mainC.parameMane.kakeraParaMana.getPara(8, 0);
    }

    //セーブ用にgeiへ入れる
    public void skillDataSyori()
    {
        int onoff = 0;
        for (int i = 0; i < skillMax; i++)
        {
            if (skillOn[i])
            {
                // For example, skills 1 and 3 on give 2 + 8 = 10.
                onoff += 1 << i;
            }
            DataVIro81Wrapper.inst.setGEI_NotSave(10 + i, skillTime[i]);
        }
        DataVIro81Wrapper.inst.setGEI_NotSave(9, onoff);
    }

    //起動時・復帰時 アプリを閉じていた時間だけスキルの時間を進める
    public void kidouziParentTimeSkillKaihuku(double timesa)
    {
        // A gap of zero or less changes nothing.
        if (timesa <= 0)
        {
            return;
        }
        for (int i = 0; i < skillMax; i++)
        {
            // Each skill gets the whole gap at once, so a running skill can end and use up part of
            // its recovery in the same call.
            skillTimeSusumu(i, timesa);
        }
        skillDataSyori();
    }

    public bool isActiveSkill()
    {
        for (int i = 0; i < skillMax; i++)
        {
            if (skillOn[i])
            {
                return true;
            }
        }
        return false;
    }

    //回復中のスキル数（ショップのスキル回復の値段）
    public int useSkillTimes()
    {
        int times = 0;
        for (int i = 0; i < skillMax; i++)
        {
            // Counts skills that are off with time left, that is, recovering ones; running skills
            // are not counted.
            if (!skillOn[i] && skillTime[i] > 0)
            {
                times++;
            }
        }
        return times;
    }

    //ショップのスキル回復
    public void allSkillKaihuku()
    {
        for (int i = 0; i < skillMax; i++)
        {
            // Only recovering skills are cleared; running skills keep their remaining effect time.
            if (!skillOn[i])
            {
                skillTime[i] = 0;
            }
        }
        skillDataSyori();
        DataVIro81.inst.DelaySAVE();
    }

    //スキルボタン
    public void skillButtonClick(int id)
    {
        if (!mainC.gameStartOn)
        {
            return;
        }
        if (skillOn[id])
        {
            mainC.mainGameUIC.setKeikoku(L.gTMP("使用中です"));
            return;
        }
        if (skillTime[id] > 0)
        {
            return;//回復中
        }
        SkillParame sp = mainC.parameMane.getSkillParame(skillParameID[id], 0, false);
        if (sp.lv == 0)
        {
            return;//未習得
        }
        AudioMana.ok();
        // Duration example: i1 = 30 s, item 10 s, skill 3 i1 = 20 and item 9 = 10 give (30 + 10) ×
        // 1.3 = 52 s.
        skillOn[id] = true;
        //スキルの秒数(i1)+アイテム　スキル3とアイテム9の%でのばす
        skillTime[id] = (sp.i1 + itemSkillTime[id]) * (1 + (mainC.parameMane.getSkillParame(3, 0, false).i1 + itemSkillTimeP) * 0.01f);
        skillOnFunc(id);
        skillDataSyori();
        DataVIro81.inst.DelaySAVE();
    }

    void skillOnFunc(int id)
    {
        SkillParame sp = mainC.parameMane.getSkillParame(skillParameID[id], 0, false);
        //効果(i2)はスキル効果のアイテムの%で上がる
        float kouka = sp.i2 * itemSkillKouka[id];
        if (id == 0)
        {
            //兵士の出る速さ、移動の速さの倍率
            mainC.myMana.skillDopingOn(kouka, kouka);
        }
        else if (id == 1)
        {
            //最上階に出る確率(%)
            mainC.myMana.skillWapuOnFunc(kouka * 0.01f);
        }
        else if (id == 2)
        {
            //同時召喚数の追加、押している間の召喚間隔(秒)
            mainC.myMana.skillHeroMutekiOnFunc((int)kouka, sp.i2);
            mainC.myMana.ReSetHeriOKTimes();
        }
        else
        {
            //コインの倍率
            mainC.enemyFloorMana.skillOugonkaOnFunc(kouka);
        }
    }

    void skillOffFunc(int id)
    {
        if (id == 0)
        {
            mainC.myMana.skillDopingOff();
        }
        else if (id == 1)
        {
            mainC.myMana.skillWapuOffFunc();
        }
        else if (id == 2)
        {
            mainC.myMana.skillHeroMutekiOffFunc();
            mainC.myMana.ReSetHeriOKTimes();
        }
        else
        {
            mainC.enemyFloorMana.skillOugonkaOffFunc();
        }
    }

    //時間を進める 効果が切れたら回復時間へ（余りは回復時間から引く）
    void skillTimeSusumu(int id, double time)
    {
        // A timer at 0 means the skill is off and ready, so there is nothing to count.
        if (skillTime[id] <= 0)
        {
            return;
        }
        skillTime[id] -= (float)time;
        if (skillTime[id] > 0)
        {
            return;
        }
        // When a running skill expires, its effect is switched off and the negative overshoot is
        // added to the recovery time: 600 × (1 − (10 + 5) / 100) = 510 s, so a timer at −4 becomes
        // 506.
        if (skillOn[id])
        {
            skillOn[id] = false;
            skillOffFunc(id);
            //スキル11とアイテム8の%で回復時間を短くする
            skillTime[id] += skillKaihukuTime * (1 - (mainC.parameMane.getSkillParame(11, 0, false).i1 + itemKaihukuP) * 0.01f);
        }
        // Clamping at 0 leaves the skill ready when recovery ends or the overshoot exceeds it.
        if (skillTime[id] < 0)
        {
            skillTime[id] = 0;
        }
        skillDataSyori();
    }

    void Update()
    {
        // Timers stop while the game is not started or is paused.
        if (!mainC.gameStartOn || mainC.pouse)
        {
            return;
        }
        float delta = Time.deltaTime;
        for (int i = 0; i < skillMax; i++)
        {
            skillTimeSusumu(i, delta);

            // Rounding up shows 0.2 s left as 1; the text is rewritten only when this number
            // changes, and it is empty at 0.
            int t = Mathf.CeilToInt(skillTime[i]);
            if (tempHyoujiTime[i] != t)
            {
                tempHyoujiTime[i] = t;
                skillTimeText[i].text = t > 0 ? t.ToString() : string.Empty;
            }
        }
    }
}
