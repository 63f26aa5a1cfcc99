/*
 * Builds one multi-line text dump of saved game state and writes it to the Unity log in a single
 * Debug.Log call. The dump covers start times, version history, coins, purchase counts, item
 * levels, and the pto15, gei and bfo25 arrays on DataVIro81. It does nothing unless
 * DebugMana.inst.isDebugLogALL is true. Small static helpers index those arrays and format int
 * arrays.
 */
using UnityEngine;

public class OutPutData : MonoBehaviour
{
    const string n = "\n";

    public OutPutData()
    {
    }

    public static void OutPut()
    {
        if (DebugMana.inst.isDebugLogALL == false)
        {
            return;
        }

        string s = string.Empty;

        // The three startTime entries are treated as Unix times and formatted as date-time
        // strings.
        s += "開始時刻:" + GALBETIATime.strDataTime(GALBETIATime.FromUnixTime(DataVIro13.inst.startTime[0])) + n;
        s += "開始時刻MIN:" + GALBETIATime.strDataTime(GALBETIATime.FromUnixTime(DataVIro13.inst.startTime[1])) + n;
        s += "開始時刻MAX:" + GALBETIATime.strDataTime(GALBETIATime.FromUnixTime(DataVIro13.inst.startTime[2])) + n;

        s += "バージョン履歴:" + DataVIro81.inst.versionStr + n;
        s += "バージョンFIRST:" + VerasionMana.inst.firstVarInt + n;
        s += "バージョンMAX:" + VerasionMana.inst.maxVarInt + n;
        s += "バージョン現在:" + VerasionMana.currentVarInt + n;

        // Only selected pto15 indices are printed; indices 3 and 8 are not included.
        s += "pto15-fileCheck(-1ならptoにデータあり):" + pto15(0) + n;
        s += "playerID:" + pto15(1) + n;
        s += "MID:" + pto15(2) + n;
        s += "プレイ時間:" + pto15(4) + n;
        s += "プレイ合計時間(現ダンジョン除く):" + pto15(5) + n;
        s += "アプリ起動回数:" + pto15(6) + n;
        s += "リセット回数:" + pto15(7) + n;
        s += "起動ボーナス用セーブ時間:" + pto15(9) + n;
        s += "リセット時のバージョン(ダンジョンバージョン):" + pto15(10) + n;
        s += "ファイアーソードの数:" + pto15(11) + n;
        s += "ファイアーソード購入数:" + pto15(12) + n;
        // Printed next to the stored count so the saved value can be compared with the live level
        // of item 46.
        s += "実際のファイアーソードの数:" + ItemFuncExtends.inst.getItemLV(46) + n;
        s += "カメラY座標:" + pto15(13) + n;
        s += "ログインボーナス獲得最後の時間:" + pto15(14) + n;
        s += "ログインボーナス獲得数:" + pto15(15) + n;

        s += "現在のコイン:" + L.Tani(DataVIro7.inst.coinExp) + n;
        s += "現在ダンジョンの累計コイン:" + L.Tani(DataVIro7.inst.coinRuikeiExp) + n;
        s += "全ダンジョンの累計コイン:" + L.Tani(DataVIro7.inst.coinRuikeiSumExp) + n;
        s += "クリスタル購入順:" + DataVIro13.inst.crystalBuyIDZyun + n;
        s += "クリスタル購入回数:" + strArrayCh(DataVIro13.inst.crystalBuyIDTimes) + n;
        s += "クリスタル購入合計:" + StaticMana.inst.mainParaMana.getCrystalBuyTimes() + n;
        s += "宝箱設置情報(ダンジョン開始するまで初期化されない,5階ずつ表示,途中まで表示):" + enemyDropItemInfo_() + n;
        s += "勇者LV:" + strArrayCh(DataVIro7.inst.heroSkillLV) + n;
        s += "戦士LV:" + strArrayCh(DataVIro7.inst.lvMy) + n;
        s += "DataViro73初期化番号:" + DataVIro73.inst.activeData + n;
        s += "武器の種類番号の合計:" + sum(DataVIro73.inst.itemID) + n;
        s += "武器のLVの合計:" + sum(DataVIro73.inst.itemLV) + n;
        s += "武器IDのLV:" + strArrayCh(DataVIro73.inst.itemLV) + n;
        s += "武器IDのLV:" + strArrayCh2(DataVIro73.inst.itemLV) + n;
        s += "未獲得アイテムの獲得時の階層合計:" + sum(DataVIro73.inst.notGetItemData) + n;
        s += "使ったクリスタル:" + gei(4) + n;
        s += "無料獲得クリスタル:" + gei(5) + n;
        s += "全ダンジョン最高階:" + gei(6) + n;
        s += "動画広告開く:" + gei(7) + n;
        s += "動画広告閉じる:" + gei(8) + n;
        s += "スキルONOFFx4(スキル関係は別で初期化してる):" + gei(9) + n;
        s += "スキル時間1:" + gei(10) + n;
        s += "スキル時間2:" + gei(11) + n;
        s += "スキル時間3:" + gei(12) + n;
        s += "スキル時間4:" + gei(13) + n;
        s += "敵から獲得したアイテムの合計数(バグあり):" + gei(14) + n;
        s += "アイテム獲得最高階:" + gei(15) + n;
        s += "敵死亡:" + gei(16) + n;
        s += "累計敵死亡:" + gei(17) + n;
        s += "敵作成:" + gei(18) + n;
        s += "累計作成:" + gei(19) + n;
        // Index 20 is not read through gei; the value comes from kidouBonusCoin, formatted with
        // L.Tani.
        s += "起動獲得コイン(ネット未接続時の一時保存):" + L.Tani(DataVIro81.inst.kidouBonusCoin) + n;
        s += "起動獲得コインの獲得時の時間:" + gei(21) + n;
        s += "getItemIDがバグった回数(よくわからない):" + gei(22) + n;
        s += "金宝箱ドロップ数:" + gei(23) + n;
        s += "現在の最上階:" + bfo25(0) + n;
        s += "現在のアイテム獲得の最高階層:" + bfo25(1) + n;
        s += "未獲得のアイテム数:" + bfo25(2) + n;
        s += "アイテムLV合計:" + bfo25(3) + n;
        s += "クリスタル:" + bfo25(4) + n;
        s += "作成した勇者数:" + bfo25(5) + n;
        s += "設定した自動封印:" + bfo25(6) + n;
        s += "動画視聴開始時刻(差し引きで見たか確認する):" + bfo25(7) + n;
        s += "金箱最高階層:" + bfo25(8) + n;
        s += "未獲得の金箱最高階層:" + bfo25(9) + n;

        Debug.Log(s);
    }

    static public double gei(int num)
    {
        return DataVIro81.inst.gei[num];
    }

    static public int bfo25(int num)
    {
        return DataVIro81.inst.bfo25[num];
    }

    static public double pto15(int num)
    {
        return DataVIro81.inst.pto15[num];
    }

    /// <summary>
    /// Adds every entry from index p onward and skips -1 entries. For example, {3,-1,4} with p=0
    /// gives 7.
    /// </summary>
    static public double sum(int[] t, int p = 0)
    {
        double rtVal = 0;

        for (int i = p; i < t.Length; i++)
        {
            if (t[i] != -1)
            {
                rtVal += t[i];
            }
        }

        return rtVal;
    }

    /// <summary>
    /// Returns a marker string for null instead of throwing. Every element gets a trailing comma,
    /// so {1,2} becomes "[1,2,]".
    /// </summary>
    static public string strArrayCh(int[] t)
    {
        if (t == null)
        {
            return "nullエラー";
        }

        string s = "[";

        for (int i = 0; i < t.Length; i++)
        {
            s += t[i];
            s += ",";
        }
        s += "]";

        return s;
    }

    static public string strArrayCh2(int[] t)
    {
        if (t == null)
        {
            return "nullエラー";
        }

        string s = "[";

        int max = 0;
        // Scans from the end to find the last non-zero entry, so trailing zeros are dropped. For
        // example, {5,0,7,0,0} gives max=3 and "[5,0,7]", and an all-zero array gives "[]".
        for (int i = t.Length - 1; i >= 0; i--)
        {
            if (t[i] != 0)
            {
                max = i + 1;
                break;
            }
        }

        for (int i = 0; i < max; i++)
        {
            s += t[i];
            if (max > i + 1)
            {
                s += ",";
            }
        }

        s += "]";

        return s;
    }

    static public string enemyDropItemInfo_()
    {
        string s = string.Empty;
        // i runs 5, 10, ..., 495 and reads indices 4, 9, ..., 494, 99 entries in all. The array
        // must hold at least 495 elements.
        for (int i = 5; i < 500; i += 5)
        {
            s += DataVIro13.inst.enemyDropItemInfo[i - 1] + ",";
        }

        return s;
    }
}
