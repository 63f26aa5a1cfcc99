/*
 * Manages the item save data as flat arrays: itemID lists acquired item IDs in slot order, itemLV
 * holds levels indexed directly by item ID, and notGetItemData stores floor numbers. The
 * constructor runs a staged migration keyed on activeData: stage 0 copies the old-format data in,
 * stage 1 deletes the old keys, and stage 2 does neither. It then repairs the counters through
 * check() and saves. Callers go through init(), which builds the single instance once; the other
 * methods read and change DataVIro73.inst and schedule saves with DelaySAVE.
 */
using UnityEngine;

/// <summary>
/// アイテムデータを番号順にしてちゃんと1Dにしたい
/// 2Dだとセーブデータが保存できないしnullになるし
/// </summary>
public class ItemFuncExtends {

    /// <summary>
    /// The single shared instance; it is only set by the constructor and by init().
    /// </summary>
    public static ItemFuncExtends inst;

    //############################################################
    // 初期化
    //############################################################

    private ItemFuncExtends() {
        // The instance is assigned before migration and check() run, and init() assigns the same
        // object again after construction.
        inst = this;

        // Only one stage advances per construction, so going from 0 to 2 takes two constructions.
        if (DataVIro73.inst.activeData == 0) {
            //------------------------------------------------------------
            // 古いデータからコピーしてくる
            //------------------------------------------------------------
            //配列が0の時
            if (sum(DataVIro73.inst.itemLV) == 0) {
                // Old data is copied only when every itemLV entry is 0 or -1, because sum() skips
                // -1, so existing new-format levels are never overwritten.
                ItemDataVarChange idvc = new ItemDataVarChange();
                idvc.galbetiaAwake();                    //古いデータのチェック
                idvc.hukugen();                 // 破損したデータを復元する

                //古いデータからコピー
                int[] ia = idvc.getItemIDA();
                int[] ib = idvc.getItemLVA();
                int le = DataVIro73.inst.itemLV.Length;
                // The copy is clamped to the shorter array: with 200 new slots and 150 old values,
                // 150 are copied and the rest stay unchanged.
                if (le > ib.Length) le = ib.Length;
                for (int i = 0; i < le; i++) DataVIro73.inst.itemLV[i] = ib[i];
                // All slots are first set to -1 so that any slot the old data does not reach
                // counts as empty for itemLVUP and getItemIDTypeSum.
                for (int i = 0; i < DataVIro73.inst.itemID.Length; i++) DataVIro73.inst.itemID[i] = -1;
                le = DataVIro73.inst.itemID.Length;
                if (le > ia.Length) le = ia.Length;
                for (int i = 0; i < le; i++) DataVIro73.inst.itemID[i] = ia[i];
            }
            // The stored 150-element array is loaded only if its file exists and the current
            // notGetItemData is all zero.
            if (ES2Sousa.fileCheck("notGetItemData") && sum(DataVIro73.inst.notGetItemData) == 0) {
                DataVIro73.inst.notGetItemData = ES2VarIro.LoadIntArray(150, "notGetItemData");
            }
            DataVIro73.inst.activeData = 1;
            DataVIro73.inst.DelaySAVE();
        } else if (DataVIro73.inst.activeData == 1) {
            //------------------------------------------------------------
            // 消去
            //------------------------------------------------------------

            ES2VarIro.Delete("getItemID");
            // These old keys are removed only once activeData is 1, which is after stage 0 has
            // already saved the copied data.
            ES2VarIro.Delete("getItemIDB");
            ES2VarIro.Delete("itemIDLV");
            ES2VarIro.Delete("itemIDLVB");
            ES2VarIro.Delete("P47");
            ES2VarIro.Delete("mCA");
            ES2VarIro.Delete("mPP");
            ES2VarIro.Delete("mPPB");

            ES2Sousa.Delete("notGetItemData");
            DataVIro73.inst.activeData = 2;
            DataVIro73.inst.DelaySAVE();
        }

        //------------------------------------------------------------
        // 異常チェック
        //------------------------------------------------------------

        check();

        //初期化する必要があるから、
        //ここで保存する
        DataVIro73.inst.FastSaveIFDelayTime();

        // Both data sets are saved here so that migration and repair results are stored at once.
        DataVIro81.inst.FastSave_IFDelayTime();
    }

    /// <summary>
    /// Creates the instance lazily; the constructor is private, so this is the entry point.
    /// </summary>
    public static void init() {
        if (inst == null) {
            inst = new ItemFuncExtends();
        }
    }

    public void check() {
        MainGame mainC = StaticMana.inst.kakeraParameMane.mainC;
        int fireSword = (int)DataVIro81Wrapper.inst.getPto15(11);
        if (fireSword > StaticMana.inst.kakeraParameMane.GetDataFromIID(46).lv) {
            //火炎剣は、アイテムLV以下にはならない。
            //もし、火炎剣が1ならアイテムLV0みたいなことにはならない。
            //アイテムLVのほうが少ないと、1にする時にエフェクトが出てしまうから
            int addNumber = fireSword - StaticMana.inst.kakeraParameMane.GetDataFromIID(46).lv;
            // Item 46 is levelled up one step per missing level: fireSword 3 and lv 1 give two
            // calls.
            if (addNumber >= 1) {
                for (int i = 0; i < addNumber; i++) {
                    StaticMana.inst.kakeraParameMane.LVUPITEM_GetItemFromItemID(46, false, true);
                }
                DataVIro73.inst.DelaySAVE();
            }
        }

        // -1 means the count was never recorded, so the current count is stored.
        if (DataVIro81Wrapper.notGetItemTimes == -1) {//初回取得問題対処
            DataVIro81Wrapper.notGetItemTimes = getNotGetItemTimes();
            DataVIro81.inst.DelaySAVE(0.3f);
        }

        // A mismatch between the stored count and the live count clears every entry and resets the
        // count to 0. The cleared array then counts 0, so the two agree again.
        if (DataVIro81Wrapper.notGetItemTimes != getNotGetItemTimes()) {
            int maximum = DataVIro73.inst.notGetItemData.Length;
            for (int i = 0; i < maximum; i++) {
                DataVIro73.inst.notGetItemData[i] = 0;
            }
            DataVIro73.inst.DelaySAVE();

            DataVIro81Wrapper.notGetItemTimes = 0;
            DataVIro81.inst.DelaySAVE(0.3f);
        }

        if (DataVIro81Wrapper.itemLvSum == -1) {//初回アイテムLV計処理対処
            DataVIro81Wrapper.itemLvSum = getItemLvSum();
            DataVIro81.inst.DelaySAVE(0.3f);
        }
    }

    //############################################################
    // 新しく追加した関数達
    //############################################################

    //アイテムIDを取得
    public int getItemID(int num) {
        // num is a slot index in acquisition order; the value -1 marks an empty slot.
        return DataVIro73.inst.itemID[num];
    }

    //アイテムLVを取得
    public int getItemLV(int itemID) {
        // itemLV is indexed by item ID, not by slot.
        return DataVIro73.inst.itemLV[itemID];
    }

    //アイテムを手に入れて、アイテムの数を+1する
    public void itemLVUP(int itemID) {
        int[] getItem = DataVIro73.inst.itemID;
        int hyouki = 0;
        for (int i = 0; i < getItem.Length; i++) {
            if (getItem[i] == itemID) {
                //アイテムを手に入れたことがあるとき、LVだけを+1する
                DataVIro73.inst.itemLV[itemID]++;
                DataVIro73.inst.DelaySAVE();
                hyouki = 1;
                break;
            } else if (getItem[i] == -1) {
                //アイテムを手に入れたことがないとき、アイテムを入れた配列に入れて
                //LVは1にする
                DataVIro73.inst.itemID[i] = itemID;
                DataVIro73.inst.itemLV[itemID] = 1;
                DataVIro73.inst.DelaySAVE();
                hyouki = 2;
                break;
            }
        }
        // The value stays 0 only when the ID was not found and no slot was empty.
        if (hyouki == 0) {
            Debug.LogError("アイテムが更新されていない");
        }
    }

    //アイテムを追加したり、マイナスにしたりするときに使う
    //addNumに0を入れると何もしない。マイナスにもできる
    public void addItemLV(int itemID, int addNum) {
        // There is no lower bound, so levels can become negative.
        DataVIro73.inst.itemLV[itemID] += addNum;
        DataVIro73.inst.DelaySAVE();
    }

    //LVが1以上のアイテムを「"番号:LV"」の「,」区切りで出して返す
    public string getItemStr() {
        int[] itemLV = DataVIro73.inst.itemLV;             //アイテムの取得LV
        string Chach = string.Empty;             //アイテムの取得状況
        // Nonzero levels, negative ones included, are joined: {0,2,0,1} gives "1:2,3:1".
        for (int i = 0; i < itemLV.Length; i++) {
            if (itemLV[i] != 0) {
                if (Chach != string.Empty) Chach += ",";
                Chach += i + ":" + itemLV[i];
            }
        }
        return Chach;
    }

    //getItemLVのLVの合計数 アイテムLV合計
    public int getItemLvSum() {
        int ret = 0;
        int[] itemLV = DataVIro73.inst.itemLV;             //アイテムの取得LV
        foreach (int lv in itemLV) {
            // Negative levels add nothing to the total.
            if (lv > 0) {
                ret += lv;
            }
        }
        return ret;
    }

    //getItemIDの入っているアイテムの数 アイテムN種類
    //一回でも手に入れたアイテムの種類
    public int getItemIDTypeSum() {
        int[] itemID = DataVIro73.inst.itemID;             //アイテムの種類
        // The index of the first -1 gives the count, which relies on slots filling without gaps.
        for (int i = 0; i < itemID.Length; i++) {
            if (itemID[i] == -1) {
                return (i);
            }
        }
        return itemID.Length;
    }

    //その配列の数字のたし算をして返す
    public int sum(int[] t, int p = 0) {
        int aa = 0;
        for (int i = p; i < t.Length; i++) {
            // Starts at index p and skips -1 entries.
            if (t[i] != -1) aa += t[i];
        }
        return aa;
    }

    //notGetItemDataの0でないデータの数 破損数
    public int getNotGetItemTimes() {
        int r = 0;
        foreach (int i in DataVIro73.inst.notGetItemData) {
            // The count check() compares against the recorded notGetItemTimes.
            if (i != 0) r++;
        }
        return r;
    }

    //notGetItemDataからfloorを取得して、0にする。
    public int getFloor_And_Set0_NotGetItem() {
        int retInt = 0;
        int[] notGetItemData = DataVIro73.inst.notGetItemData;
        // The search starts from the end, so the last nonzero floor is returned and cleared; -1
        // means none. Paired with setFloor_NotGetItem, which fills the first zero, this works last
        // in, first out while there are no gaps.
        for (int i = notGetItemData.Length - 1; i >= 0; i--) {
            if (notGetItemData[i] != 0) {
                retInt = DataVIro73.inst.notGetItemData[i];
                DataVIro73.inst.notGetItemData[i] = 0;
                DataVIro73.inst.DelaySAVE();
                return retInt;
            }
        }
        return -1;
    }

    //notGetItemDataにfloorが空の場所に追加。
    public bool setFloor_NotGetItem(int floor) {
        int[] notGetItemData = DataVIro73.inst.notGetItemData;
        // Returns false without storing anything when every entry is nonzero.
        for (int i = 0; i < notGetItemData.Length; i++) {
            if (notGetItemData[i] == 0) {
                DataVIro73.inst.notGetItemData[i] = floor;
                DataVIro73.inst.DelaySAVE();
                return true;
            }
        }
        return false;
    }
}
