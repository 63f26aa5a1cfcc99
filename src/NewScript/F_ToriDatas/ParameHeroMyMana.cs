/*
 * Computes HP, ATK, next-level coin cost, speed and add time for the hero (GetHeroLVStat) and for
 * own units (GetMyLVStat), writing them into a dataMyPrame. Both methods use the same order. First
 * they build the base stats at the given level. Then they pick a piecewise-linear cost multiplier
 * and rebuild the stats at the next level in the shared GALBETIATemp scratch values. Next they
 * blend 45% HP with 55% ATK into the cost and apply a passive discount. Only when coinOnly is
 * false do they go on to apply skill and passive bonuses. Mou supplies the stepped growth terms
 * that switch on past level thresholds.
 */
using UnityEngine;

public class ParameHeroMyMana : MonoBehaviour
{
    public ParameMane parameMana;
    public KakeraParameMane kakeraParaMana;
    readonly BigDoubleGALBETIA allSolderATK = new BigDoubleGALBETIA(0d);

    public BigDoubleGALBETIA GetAllSoderATK()
    {
        return allSolderATK;
    }
    /// <summary>
    /// Writes into StatDataClass in place. Note that bigDouble1, bigDouble2 and bigDouble3 of
    /// GALBETIATemp are overwritten here and in GetMyLVStat.
    /// </summary>
    public void GetHeroLVStat(dataMyPrame StatDataClass, int lv, bool coinOnly = false)
    {
        dataMyPrame selfRef = StatDataClass;
        // This stays true if the coinOnly early return is taken; it is cleared only once the full
        // stats are applied.
        selfRef.coinDataOnly = true;
        selfRef.lv = lv;
        double ddLV1 = lv;
        double ddLV2 = lv;
        // ddLV3 (lv + 1) is the position passed to Mou, so each threshold term starts to count one
        // level earlier than lv itself would.
        double ddLV3 = lv + 1;
        float num2;
        // 基礎攻撃力
        double bPower = (ddLV2 + (ddLV2 * ddLV3) * 0.5 * 0.45);
        bPower += Mou(ddLV3, 10, 0.4) + Mou(ddLV3, 50, 0.4);
        // LVオカシ rounds lv down to a multiple of 10 (lv 57 gives 50). kakeAruIti adds 0.5 per full
        // 1000 levels (lv 2500 gives 2).
        double LVオカシ = (int)(ddLV2 * 0.1) * 10;
        double kakeAruIti = 1 + (int)(ddLV2 * 0.001) * 0.5;

        // bigDouble1 becomes a product of eleven factors of the form 1 + Mou(...). Each factor
        // stays 1 until ddLV3 passes that factor's threshold n, so high levels multiply together
        // far more terms.
        GALBETIATemp.bigDouble1.set(1);
        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 100, 1.5 + ddLV2 * 0.007 + LVオカシ * 0.008, 0.5));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 500, 1.75 + ddLV2 * 0.002));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 1000, 1.0E-07 * ddLV2 * ddLV2 * ddLV2, 100));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 2000, 1.0E-06 * ddLV2 * ddLV2 * ddLV2, 1000));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 10000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 10000));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 20000, 0.01 * ddLV2 * ddLV2 * ddLV2, 1000));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 50000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 10000));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 100000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 1000000));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 200000, 0.01 * ddLV2 * ddLV2 * ddLV2, 10000));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 500000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 1000000));

        GALBETIATemp.bigDouble1.kakeru(1 + Mou(ddLV3, 1000000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 100000000));

        // HP = (3 + lv*0.0276 + kakeAruIti) * kakeAruIti * (1 + product*bPower*0.46) + 2*lv - 4.
        GALBETIATemp.bigDouble2.set(GALBETIATemp.bigDouble1);
        GALBETIATemp.bigDouble2.kakeru(bPower * 0.46);
        GALBETIATemp.bigDouble2.plu(1);

        selfRef.hp.set(3 + ddLV2 * 0.0276 + kakeAruIti);
        selfRef.hp.kakeru(kakeAruIti);
        selfRef.hp.kakeru(GALBETIATemp.bigDouble2);
        selfRef.hp.plu(ddLV2 * 2 - 4);

        // ATK follows the same shape as HP, with 0.45 instead of 0.46 and different constants.
        GALBETIATemp.bigDouble2.set(GALBETIATemp.bigDouble1);
        GALBETIATemp.bigDouble2.kakeru(bPower * 0.45);
        GALBETIATemp.bigDouble2.plu(1);

        selfRef.atk.set(1 + ddLV2 * 0.0252);
        selfRef.atk.kakeru(kakeAruIti);
        selfRef.atk.kakeru(GALBETIATemp.bigDouble2);
        selfRef.atk.plu(ddLV2 * 2 - 2);
        double DDその３;
        // コイン消費量の計算式
        if (ddLV1 <= 0)
        {
            DDその３ = 1;
        }
        else
        {
            double num2A = 1; // 区間開始倍率
            double num2B = 1; // 区間終了倍率
            double num2C = 1; // 区間開始LV
            double num2D = 1; // 区間終了LV

            if (ddLV1 <= 8)
            {
                num2A = 1; // 1以上8以下 1→1.2
                num2B = 1.2;
                num2C = 1;
                num2D = 8;
            }
            else if (ddLV1 <= 19)
            {
                num2A = 1.3; // 9以上19以下 1.3→1.75
                num2B = 1.75;
                num2C = 9;
                num2D = 19;
            }
            else if (ddLV1 <= 98)
            {
                num2A = 1.77; // 20以上98以下 1.77→3
                num2B = 3;
                num2C = 20;
                num2D = 98;
            }
            else if (ddLV1 <= 105)
            {
                num2A = 5; // 99以上105以下 5→2.6
                num2B = 2.6;
                num2C = 99;
                num2D = 105;
            }
            else if (ddLV1 <= 498)
            {
                num2A = 2.62; // 106以上498以下 2.62→3.6
                num2B = 3.6;
                num2C = 106;
                num2D = 498;
            }else if (ddLV1 <= 505)
            {
                num2A = 7; // 499以上505以下 7→4.5
                num2B = 4.5;
                num2C = 499;
                num2D = 505;
            }
            else if (ddLV1 <= 998)
            {
                num2A = 4.5; // 506以上998以下 4.5→7.5
                num2B = 7.5;
                num2C = 506;
                num2D = 998;
            }
            else
            {
                // From lv 999 on, the bands are 1000 levels wide and each one starts 3.3 higher.
                // At lv 999, (int)0.999 - 1 is -1, so the clamp keeps it in the first band (999 to
                // 1998). At lv 2500, num2E is 1, giving A=11.3, B=14.8 and a band of 1999 to 2998.
                double num2E = (int)(ddLV1 / 1000d) - 1;
                if (num2E < 0)
                {
                    num2E = 0;
                }
                num2A = 8 + num2E * 3.3 * 1; // 999以上1000*?以下 8→11.5
                num2B = 11.5 + num2E * 3.3;
                num2C = 999 + num2E * 1000;
                num2D = 1998 + num2E * 1000;
            }
            DDその３ = num2A + (ddLV1 - num2C) / (num2D - num2C) * (num2B - num2A);
        }


        // The formulas are repeated for the next level (lv + 1, with a Mou position of lv + 2).
        // Plain doubles are used in dd51 for the threshold product instead of big numbers.
        ddLV2 = lv + 1;
        ddLV3 = ddLV2 + 1;
        // 基礎攻撃力
        bPower = (ddLV2 + (ddLV2 * ddLV3) * 0.5 * 0.45);
        bPower += Mou(ddLV3, 10, 0.4) + Mou(ddLV3, 50, 0.4);
        LVオカシ = (int)(ddLV2 * 0.1) * 10;
        kakeAruIti = 1 + (int)(ddLV2 * 0.001) * 0.5;
        double dd51;

        dd51 = 1d;
        dd51 *= 1 + Mou(ddLV3, 100, 1.5 + ddLV2 * 0.007 + LVオカシ * 0.008, 0.5);
         dd51 *= 1 + Mou(ddLV3, 500, 1.75 + ddLV2 * 0.002);
        dd51 *= 1 + Mou(ddLV3, 1000, 1.0E-07 * ddLV2 * ddLV2 * ddLV2, 100);
        dd51 *= 1 + Mou(ddLV3, 2000, 1.0E-06 * ddLV2 * ddLV2 * ddLV2, 1000);
        dd51 *= 1 + Mou(ddLV3, 10000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 10000);
        dd51 *= 1 + Mou(ddLV3, 20000, 0.01 * ddLV2 * ddLV2 * ddLV2, 1000);
        dd51 *= 1 + Mou(ddLV3, 50000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 10000);
        dd51 *= 1 + Mou(ddLV3, 100000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 1000000);
        dd51 *= 1 + Mou(ddLV3, 200000, 0.01 * ddLV2 * ddLV2 * ddLV2, 10000);
        dd51 *= 1 + Mou(ddLV3, 500000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 1000000);
        dd51 *= 1 + Mou(ddLV3, 1000000, 0.01 * ddLV2 * ddLV2 * ddLV2 * ddLV2, 100000000);


        // These are next-level HP and ATK without any skill or passive bonus. They serve only as
        // the base of the coin cost.
        GALBETIATemp.bigDouble1.set(3 + ddLV2 * 0.0276 + kakeAruIti);
        GALBETIATemp.bigDouble1.kakeru((1 + bPower * dd51 * 0.46) * kakeAruIti);
        GALBETIATemp.bigDouble1.plu(ddLV2 * 2 - 4);

        GALBETIATemp.bigDouble2.set(1 + ddLV2 * 0.0252);
        GALBETIATemp.bigDouble2.kakeru((1 + bPower * dd51 * 0.45) * kakeAruIti);
        GALBETIATemp.bigDouble2.plu(ddLV2 * 2 - 2);

        // Worked example: blend = 0.45*HP + 0.55*ATK of the next level. The cost is then
        // (multiplier*blend - 4) * dd54, floored.
        GALBETIATemp.bigDouble1.kakeru(0.45);
        GALBETIATemp.bigDouble2.kakeru(0.55);
        GALBETIATemp.bigDouble3.set(GALBETIATemp.bigDouble1).plu(GALBETIATemp.bigDouble2);
        // Passive 21 is a percentage discount, so a value of 20 gives a factor of 0.8.
        float dd54 = 1f - kakeraParaMana.getPara(21, 0) * 0.01f;
        //コイン消費量    ↓このあたり
        selfRef.coinNextCost.set(DDその３);
        selfRef.coinNextCost.kakeru(GALBETIATemp.bigDouble3);
        selfRef.coinNextCost.mainasu(4);
        selfRef.coinNextCost.kakeru(dd54);
        selfRef.coinNextCost.floor();

        // On early return, hp and atk hold the base values without bonuses, and speed is left as
        // it was.
        if (coinOnly)
        {
            return;
        }

        //攻撃スピードが120を超えたら緩やかになってく計算
        selfRef.coinDataOnly = false;
        // lv / 10 is integer division. Each later check sees the already softened value, so the
        // curve flattens step by step. For example, lv 1000 gives 200, which becomes 160 after the
        // first check and 150 after the second. The value never exceeds 225.
        num2 = 100 + lv / 10;
        if (num2 > 120)
        {
            num2 = (num2 * 0.5f) + 60;
        }
        if (num2 > 140)
        {
            num2 = (num2 * 0.5f) + 70;
        }
        if (num2 > 160)
        {
            num2 = (num2 * 0.5f) + 80;
        }
        if (num2 > 180)
        {
            num2 = (num2 * 0.5f) + 90;
        }
        if (num2 > 200)
        {
            num2 = (num2 * 0.5f) + 100;
        }
        if (num2 > 210)
        {
            num2 = (num2 * 0.5f) + 105;
        }
        if (num2 > 220)
        {
            num2 = (num2 * 0.5f) + 110;
        }
        if (num2 > 225)
        {
            num2 = 225;
        }
        // Skill 5 gives percentage boosts: i1 to HP and i2 to ATK.
        var skP3 = parameMana.getSkillParame(5, 0, false);//ユーザー強化スキル３
        float dd13 = 1 + skP3.i1 * 0.01f;
        float dd14 = 1 + skP3.i2 * 0.01f;
        var skP4 = parameMana.getSkillParame(10, 0, false);//魂収集スキル
        float dd17 = kakeraParaMana.getPara2(46, 0) * 0.01f;//魂効果パッシブ遠い場所にある敵追加撃
        float dd18 = 1 + kakeraParaMana.getPara(1, 0) * 0.01f + kakeraParaMana.getPara(29, 0) * 0.01f + kakeraParaMana.getPara(31, 0) * 0.01f;
        float dd21 = 1 + kakeraParaMana.getPara(2, 0) * 0.01f + kakeraParaMana.getPara(30, 0) * 0.01f + kakeraParaMana.getPara(32, 0) * 0.01f + dd17;//追加攻撃：単体+遠い範囲+タワー
        float dd23 = 1 + kakeraParaMana.getPara48_49_50_tubo(48) * 0.01f;//塔内+塔のみ　技巧
        float dd24 = 1 + kakeraParaMana.getPara48_49_50_tubo(49) * 0.01f;//塔内+塔のみ　地
        float dd32 = kakeraParaMana.getPara(46, 0);//邪竜の加護
        float dd36 = 1 + kakeraParaMana.getPara(3, 0) * 0.01f; //攻撃速度倍率

        selfRef.hp.kakeru(dd13 * dd18 * dd24);
        selfRef.atk.plu(dd32);
        // The flat bonus dd32 is added before the multiplier, so it is scaled along with the base
        // ATK.
        selfRef.atk.kakeru(dd14 * dd21 * dd23);
        // skP4.i1 percent of allSolderATK is added after all the multipliers, so it is not scaled
        // by them.
        GALBETIATemp.bigDouble1.set(allSolderATK);
        GALBETIATemp.bigDouble1.kakeru(skP4.i1 * 0.01f);
        selfRef.atk.plu(GALBETIATemp.bigDouble1);
        // For the hero, passive 3 multiplies speed by a percentage; in GetMyLVStat the same
        // passive is added as flat speed.
        selfRef.speed = num2 * dd36;


    }
    // 自分変数
    public void GetMyLVStat(DataMy.Param param, dataMyPrame StatDataClass, int lv, bool coinOnly = false)
    {
        // param supplies the master values: Hp, Atk, Speed, AddTime, CoinP1 and CoinP2.
        dataMyPrame selfRef = StatDataClass;
        // soldierParam2 may be null; the HP and ATK breakdown is recorded only when it is present.
        SoldierParam2 ss = selfRef.soldierParam2;

        selfRef.coinDataOnly = true;
        selfRef.lv = lv;
        double ddLevel = lv;
        

        // selfRef.lv and ddLevel keep the raw level. lv becomes zero-based, with 0 treated like 1,
        // so raw levels 0 and 1 both give ddLV1 = 0.
        if (lv == 0)
        {
            lv = 1;
        }
        lv -= 1;
        double num;
        double ddLV1 = lv;
        double ddLV2 = ddLV1 + 1;
        double ddLV3 = ddLV1 + 2;
        // The second Mou term also adds a flat 0.2 for each multiple of 10 that lies below ddLV3.
        double bPower = (ddLV1 + (ddLV1 * ddLV2) * 0.5 * 0.025);//基礎力
        bPower += Mou(ddLV3, 10, 0.5, 0.2) + Mou(ddLV3, 50, 0.45);
        // The master Hp and Atk are scaled by 1 + one for each full 1000 zero-based levels (ddLV1
        // 2300 gives 3).
        double LVオカシ = 1 + (int)(ddLV1 * 0.001) * 1;
        double kakeAruIti = 1;

        kakeAruIti *= 1 + Mou(ddLV3, 100, 5 + ddLV1 * 0.0075, 0.5);

        kakeAruIti *= 1 + Mou(ddLV3, 500, 5 + ddLV1 * 0.001);

        kakeAruIti *= 1 + Mou(ddLV3, 1000, 0.0001 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 10000);

        kakeAruIti *= 1 + Mou(ddLV3, 2000, 0.001 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 100000);

        kakeAruIti *= 1 + Mou(ddLV3, 10000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 1000000);

        kakeAruIti *= 1 + Mou(ddLV3, 20000, 0.01 * ddLV1 * ddLV1 * ddLV1, 100000);

        kakeAruIti *= 1 + Mou(ddLV3, 50000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 1000000);

        kakeAruIti *= 1 + Mou(ddLV3, 100000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 100000000);

        kakeAruIti *= 1 + Mou(ddLV3, 200000, 0.01 * ddLV1 * ddLV1 * ddLV1, 1000000);

        kakeAruIti *= 1 + Mou(ddLV3, 500000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 100000000);

        kakeAruIti *= 1 + Mou(ddLV3, 1000000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 10000000000);

        // HP = (Hp*LVオカシ + ddLV1*0.0082 + LVオカシ*4) * (1 + bPower*product*0.388) + 2*ddLV1 + 16.
        selfRef.hp.set(param.Hp * LVオカシ + ddLV1 * 0.0082 + LVオカシ * 4);
        selfRef.hp.kakeru(1 + bPower * kakeAruIti * 0.388);
        selfRef.hp.plu(ddLV1 * 2 + 16);

        selfRef.atk.set(param.Atk * LVオカシ + ddLV1 * 0.006 + LVオカシ * 4);
        selfRef.atk.kakeru(1 + bPower * kakeAruIti * 0.365);
        selfRef.atk.plu(ddLV1 * 2 + 11);

        // コイン消費量の計算式
        if (ddLevel <= 0)
        {
            num = 1;
        }
        else
        {
            double num2A = 1; // 区間開始倍率
            double num2B = 1; // 区間終了倍率
            double num2C = 1; // 区間開始LV
            double num2D = 1; // 区間終了LV

            if (ddLevel <= 4)
            {
                num2A = 0.9; // 1から4 0.9から1.05
                num2B = 1.05;
                num2C = 1;
                num2D = 4;
            }
            else if (ddLevel <= 8)
            {
                num2A = 1.1; // 5から8 1.1から1.2
                num2B = 1.2;
                num2C = 5;
                num2D = 8;
            }
            else if (ddLevel <= 19)
            {
                num2A = 1.3; // 9から19 1.3から1.7
                num2B = 1.7;
                num2C = 9;
                num2D = 19;
            }
            else if (ddLevel <= 48)
            {
                num2A = 1.71; // 20から48 1.71から2.1
                num2B = 2.1;
                num2C = 20;
                num2D = 48;
            }
            else if (ddLevel <= 98)
            {
                num2A = 2.12; // 49から98 2.12から2.5
                num2B = 2.5;
                num2C = 49;
                num2D = 98;
            }
            else if (ddLevel <= 105)
            {
                num2A = 4; // 99から105 4から2.82
                num2B = 2.82;
                num2C = 99;
                num2D = 105;
            }else if (ddLevel <= 139)
            {
                num2A = 2.8; // 106から139 2.8から2.5
                num2B = 2.5;
                num2C = 106;
                num2D = 139;
            }else if (ddLevel <= 598)
            {
                num2A = 2.5; // 140から598 2.5から3
                num2B = 3;
                num2C = 140;
                num2D = 598;
            }
            else if (ddLevel <= 998)
            {
                num2A = 3.02; // 599から998 3.02から4.2
                num2B = 4.2;
                num2C = 599;
                num2D = 998;
            }
            else
            {
                // Same band scheme as the hero's, starting at 3.6 and rising 1.2 per 1000 levels.
                double num2E = (int)(ddLevel / 1000d) - 1;
                if (num2E < 0)
                {
                    num2E = 0;
                }
                num2A = 3.6 + num2E * 1.2; // 999以上1000*?以下 3.6→5
                num2B = 5 + num2E * 1.2;
                num2C = 999 + num2E * 1000;
                num2D = 1998 + num2E * 1000;
            }

            num = num2A + (ddLevel - num2C) / (num2D - num2C) * (num2B - num2A);
        }

        // コイン消費量の計算式
        ddLV1 = lv + 1;
        ddLV2 = ddLV1 + 1;
        ddLV3 = ddLV1 + 2;
        bPower = (ddLV1 + (ddLV1 * ddLV2) * 0.5 * 0.025);//基礎力
        bPower += Mou(ddLV3, 10, 0.5, 0.2) + Mou(ddLV3, 50, 0.45);
        LVオカシ = 1 + (int)(ddLV1 * 0.001) * 1;
        kakeAruIti = 1;

        kakeAruIti *= 1 + Mou(ddLV3, 100, 5 + ddLV1 * 0.0075, 0.5);

        kakeAruIti *= 1 + Mou(ddLV3, 500, 5 + ddLV1 * 0.001);

        kakeAruIti *= 1 + Mou(ddLV3, 1000, 0.0001 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 10000);

        kakeAruIti *= 1 + Mou(ddLV3, 2000, 0.001 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 100000);

        kakeAruIti *= 1 + Mou(ddLV3, 10000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 1000000);

        kakeAruIti *= 1 + Mou(ddLV3, 20000, 0.01 * ddLV1 * ddLV1 * ddLV1, 100000);

        kakeAruIti *= 1 + Mou(ddLV3, 50000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 1000000);

        kakeAruIti *= 1 + Mou(ddLV3, 100000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 100000000);

        kakeAruIti *= 1 + Mou(ddLV3, 200000, 0.01 * ddLV1 * ddLV1 * ddLV1, 1000000);

        kakeAruIti *= 1 + Mou(ddLV3, 500000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 100000000);

        kakeAruIti *= 1 + Mou(ddLV3, 1000000, 0.01 * ddLV1 * ddLV1 * ddLV1 * ddLV1, 10000000000);

        GALBETIATemp.bigDouble1.set(param.Hp * LVオカシ + ddLV1 * 0.0082 + LVオカシ * 4);
        GALBETIATemp.bigDouble1.kakeru(1 + bPower * kakeAruIti * 0.388);
        GALBETIATemp.bigDouble1.plu(ddLV1 * 2);

        GALBETIATemp.bigDouble2.set(param.Atk * LVオカシ + ddLV1 * 0.006 + LVオカシ * 4);
        GALBETIATemp.bigDouble2.kakeru(1 + bPower * kakeAruIti * 0.365);
        GALBETIATemp.bigDouble2.plu(ddLV1 * 2);

        GALBETIATemp.bigDouble1.kakeru(0.45);
        GALBETIATemp.bigDouble2.kakeru(0.55);
        GALBETIATemp.bigDouble3.set(GALBETIATemp.bigDouble1).plu(GALBETIATemp.bigDouble2);
        float dd38 = 1f - kakeraParaMana.getPara(22, 0) * 0.01f;
        //コイン消費量    ↓このあたり
        selfRef.coinNextCost.set(param.CoinP1);
        selfRef.coinNextCost.kakeru(num);
        selfRef.coinNextCost.kakeru(GALBETIATemp.bigDouble3);
        selfRef.coinNextCost.plu(param.CoinP2);
        selfRef.coinNextCost.kakeru(dd38);
        selfRef.coinNextCost.floor();

        if (coinOnly)
        {
            return;
        }

        //攻撃スピードが180を超えたら緩やかになってく計算
        selfRef.coinDataOnly = false;
        // f1 is the raw level (1 for level 0). fy is floor(f1/(10 + 0.05*f1) + 0.05): level 100
        // gives 6. The ratio stays below 20, so fy is at most 20.
        float f1 = (lv + 1);
        float fy = Mathf.Floor(f1 / (10 + f1 * 0.05f) + 0.05f);
        float ff = param.Speed + fy;
        // Above 180, the speed is halved and then raised by 90, so 200 becomes 190.
        if (ff >= 180)
        {
            ff = ((ff * 0.5f) + 90);
        }
        if (ff > param.Speed + 55)//もしマスタ値より55以上大きくなってたら…
        {
            ff = param.Speed + 55;
            if(ff >= 180)//マスタ値が180超えてたらダメ
            {
                ff = ((ff * 0.5f) + 90);
            }
        }      
        // Each point of fy takes 0.1 off AddTime, down to a floor of 0.75*AddTime + 0.5. With
        // AddTime 4 and fy 6, 3.4 is raised to 3.5.
        float tt = param.AddTime - fy * 0.1f;
        if (tt < (param.AddTime * 0.75f + 0.5f))
        {
            tt = param.AddTime * 0.75f + 0.5f;
        }
        var skP3 = parameMana.getSkillParame(5, 0, false);//ユーザー強化スキル３
        var skP4 = parameMana.getSkillParame(4, 0, false);//ユーザー強化スキル４
        float dd13 = 1 + skP3.i1 * 0.01f;
        float dd14 = 1 + skP3.i2 * 0.01f;
        // Skill 4 i1 is a percentage reduction of the add time.
        float dd35 = 1 - skP4.i1 * 0.01f;
        float dd17 = kakeraParaMana.getPara2(46, 0) * 0.01f;//魂効果パッシブ遠い場所にある敵追加撃
        float dd18 = 1 + kakeraParaMana.getPara(1, 0) * 0.01f + kakeraParaMana.getPara(29, 0) * 0.01f + kakeraParaMana.getPara(31, 0) * 0.01f;
        float dd21 = 1 + kakeraParaMana.getPara(2, 0) * 0.01f + kakeraParaMana.getPara(30, 0) * 0.01f + kakeraParaMana.getPara(32, 0) * 0.01f + dd17;//追加攻撃：単体+遠い範囲+タワー
        float dd23 = 1 + kakeraParaMana.getPara48_49_50_tubo(48) * 0.01f;//塔内+塔のみ　技巧
        float dd24 = 1 + kakeraParaMana.getPara48_49_50_tubo(49) * 0.01f;//塔内+塔のみ　地
        float dd32 = kakeraParaMana.getPara(46, 0);//邪竜の加護
        float dd15 = 1 + kakeraParaMana.getPara(34, 0) * 0.01f;//塔内のみ
        float dd16 = 1 + kakeraParaMana.getPara(35, 0) * 0.01f;//塔内のみ
        float dd44 = 1 + kakeraParaMana.getPara(37, 0) * 0.01f;//タワー管理用スキルのみ
        float dd45 = 1 + kakeraParaMana.getPara(38, 0) * 0.01f;//タワー管理用スキルのみ
        // ddLV1 is the raw level here. Passives 34 and 35 apply only from level 1000, and 37 and
        // 38 only from level 10000.
        if (ddLV1 < 1000)
        {
            dd15 = dd16 = 1f;
        }
        if (ddLV1 < 10000)
        {
            dd44 = dd45 = 1f;
        }
        float dd36 = kakeraParaMana.getPara(3, 0); //攻撃速度加算
        float dd34 = 1 - kakeraParaMana.getPara(4, 0) * 0.01f;//タイム減算
        float dd22 = 1f;


        float dd43 = 1f;//タワー加護
        // dd41 collects every HP multiplier; dd22 and dd43 stay at 1.
        float dd41 = dd13 * dd18 * dd24 * dd15 * dd44;

        if (ss != null)
        {
            // The breakdown stores the base HP first and then its factors, so the final HP equals
            // kHP1 * kHP2 * kHP3.
            ss.kHP1 = selfRef.hp.GetDoubleA(ss.kHP1);
            ss.kHP2 = dd41;
            ss.kHP3 = dd22;
        }
        selfRef.hp.kakeru(dd41 * dd22);
        float dd42 = dd14 * dd21 * dd23 * dd16 * dd45;
        if (ss != null)
        {
            ss.kATK1 = selfRef.atk.GetDoubleA(ss.kATK1);
            ss.kATK2 = dd32;
            ss.kATK3 = dd42;
            ss.kATK4 = dd43;
        }
        // The flat dd32 is added before dd42 and dd43, so it is multiplied along with the base
        // ATK.
        selfRef.atk.plu(dd32);
        selfRef.atk.kakeru(dd42 * dd43);
        selfRef.speed = ff + dd36;
        // The add time is shortened by the skill and by passive 4, then floored at 0.5.
        selfRef.addTime = tt * dd35 * dd34;
        if(selfRef.addTime < 0.5f)
        {
            selfRef.addTime = 0.5f;
        }
    }
    /// <summary>
    /// Returns p times the sum of (lv1 - m) over every multiple m of n up to lv1, plus pp for each
    /// multiple below lv1. With k = floor(lv1/n), that sum is k*(lv1 - (k+1)*n/2). For example,
    /// lv1=25, n=10, p=0.4 gives k=2 and 2*(25-15)*0.4 = 8. The result is 0 for lv1 ≤ n when pp is
    /// 0.
    /// </summary>
    double Mou(double lv1, double n, double p = 1, double pp = 0)
    {
        double num11 = (double)(int)((lv1 - 1) * (1d / n));
        double num12 = (double)(int)(lv1 * (1d / n));
        return num12 * (lv1 - (num12 + 1) * 0.5f * n) * p + (num11 * pp);
    }
}
