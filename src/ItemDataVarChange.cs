/*
 * Loads the owned item IDs and the item levels through ES2Load and, on awake, migrates the level
 * layout so that item ID n's level sits at itemIDLV[150 + n]. The secondary array "itemIDLVB" is
 * migrated the same way and then merged in slot by slot, keeping the higher value. hukugen counts
 * owned items whose level reads 0; when there are at least five and the play-time and identity
 * checks pass, it raises levels from the "P47" and then "mCA" arrays. galbetiaAwake must run
 * first, because hukugen and the getters read the arrays it fills.
 */
using UnityEngine;


public class ItemDataVarChange {
    /// <summary>
    /// Holds the slot count of getItemID and the offset where levels start in itemIDLV.
    /// </summary>
    const int itemCheck = 150;
    /// <summary>
    /// The level arrays have 300 slots, so the level region 150-299 covers item IDs 0-149.
    /// </summary>
    const int itemMax = 300;
    /// <summary>
    /// Owned item IDs, read up to the first -1 by getHasonTimes.
    /// </summary>
    [HideInInspector] public int[] getItemID;
    [HideInInspector] private int[] itemIDLV;

    public void galbetiaAwake() {
        getItemID = ES2Load.LoadIntArray(itemCheck, "getItemID");
        bool Flg = true;
        for (int i = 0; i < itemCheck; i++) {
            if (getItemID[i] != 0) {
                Flg = false;
                break;
            }
        }
        // An all-zero load is treated as no saved list and turned into -1s, so the list reads as
        // empty rather than as 150 copies of ID 0.
        if (Flg) for (int i = 0; i < itemCheck; i++) getItemID[i] = -1;
        itemIDLV = ES2Load.LoadIntArray(itemMax, "itemIDLV");
        int[] itemIDLV_P47 = ES2Load.LoadIntArray(itemMax, "itemIDLVB");

        // First migration: if only slots 0-99 hold values, they move to 150-249 (slot 7 goes to
        // 157). If higher slots are also in use, 0-99 are treated as leftovers and cleared. Either
        // case saves the result.
        const int stt = 100;
        int GMgMECCheck = 0;
        for (int i = 0; i < stt; i++) {
            if (itemIDLV[i] != 0) {
                GMgMECCheck = 1;
                break;
            }
        }

        // States: 0 means slots 0-99 are empty, 1 means only 0-99 hold values, and 2 means both
        // ranges do.
        if (GMgMECCheck == 1) {
            for (int i = stt; i < itemMax; i++) {
                if (itemIDLV[i] != 0) {
                    GMgMECCheck = 2;
                    break;
                }
            }
        }

        if (GMgMECCheck == 1) {
            for (int i = 0; i < stt; i++) {
                itemIDLV[itemCheck + i] = itemIDLV[i];
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        } else if (GMgMECCheck == 2) {
            for (int i = 0; i < stt; i++) {
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        }

        // The same migration is applied to the itemIDLVB copy.
        int P47gMECCheck = 0;
        for (int i = 0; i < stt; i++) {
            if (itemIDLV_P47[i] != 0) {
                P47gMECCheck = 1;
                break;
            }
        }

        if (P47gMECCheck == 1) {
            for (int i = stt; i < itemMax; i++) {
                if (itemIDLV_P47[i] != 0) {
                    P47gMECCheck = 2;
                    break;
                }
            }
        }

        if (P47gMECCheck == 1) {
            for (int i = 0; i < stt; i++) {
                itemIDLV_P47[itemCheck + i] = itemIDLV_P47[i];
                itemIDLV_P47[i] = 0;
            }
            ES2Load.Save(itemIDLV_P47, "itemIDLVB");
        } else if (P47gMECCheck == 2) {
            for (int i = 0; i < stt; i++) {
                itemIDLV_P47[i] = 0;
            }
            ES2Load.Save(itemIDLV_P47, "itemIDLVB");
        }

        //ADを後ろに集める

        const int stt2 = itemCheck;
        // Second migration: values in 100-149 move up by 50 (slot 120 goes to 170) when 150-299
        // are still empty.
        const int movenumber = 50;

        int GMgMECCheck2 = 0;
        for (int i = stt; i < stt2; i++) {
            if (itemIDLV[i] != 0) {
                GMgMECCheck2 = 1;
                break;
            }
        }

        if (GMgMECCheck2 == 1) {
            for (int i = stt2; i < itemMax; i++) {
                if (itemIDLV[i] != 0) {
                    GMgMECCheck2 = 2;
                    break;
                }
            }
        }

        if (GMgMECCheck2 == 1) {
            for (int i = stt; i < stt2; i++) {
                itemIDLV[movenumber + i] = itemIDLV[i];
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        } else if (GMgMECCheck2 == 2) {
            // When the upper range is already in use, this clears all of 0-149, not only 100-149.
            for (int i = 0; i < stt2; i++) {
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        }

        // The same second migration is applied to the itemIDLVB copy.
        int P47gMECCheck2 = 0;
        for (int i = stt; i < stt2; i++) {
            if (itemIDLV_P47[i] != 0) {
                P47gMECCheck2 = 1;
                break;
            }
        }

        if (P47gMECCheck2 == 1) {
            for (int i = stt2; i < itemMax; i++) {
                if (itemIDLV_P47[i] != 0) {
                    P47gMECCheck2 = 2;
                    break;
                }
            }
        }

        if (P47gMECCheck2 == 1) {
            for (int i = stt; i < stt2; i++) {
                itemIDLV_P47[movenumber + i] = itemIDLV_P47[i];
                itemIDLV_P47[i] = 0;
            }
            ES2Load.Save(itemIDLV_P47, "itemIDLVB");
        } else if (P47gMECCheck2 == 2) {
            for (int i = 0; i < stt2; i++) {
                itemIDLV_P47[i] = 0;
            }
            ES2Load.Save(itemIDLV_P47, "itemIDLVB");
        }


        //最大数を超えたアイテムを最大数にする
        ItemData_DO[] itemsA = StaticMana.inst.kakeraParameMane.itemDataMana.GetItemData_DO_A();
        // Clamps level slot 150 + i to the max of itemsA[i], where a max of 0 means no cap. This
        // and the later steps change only memory; nothing after this point in the method saves.
        for (int i = 0; i < itemsA.Length; i++) {
            ItemData_DO itemDO = itemsA[i];
            if (itemDO.max != 0 && itemIDLV[i + itemCheck] > itemDO.max) {
                itemIDLV[i + itemCheck] = itemDO.max;
            }
        }
        // Keeps the higher of the two copies in each of the 300 slots, so itemIDLVB can lift a
        // level back above the clamp just applied.
        for (int i = 0; i < itemMax; i++) {
            if (itemIDLV_P47[i] > itemIDLV[i]) {
                itemIDLV[i] = itemIDLV_P47[i];
            }
        }

        for (int i = 0; i < itemsA.Length; i++) {
            ItemData_DO itemDO = itemsA[i];
            if (itemDO.max != 0) {
                // plus = (5-7)+4 = 2, so after the merge a level may exceed max by up to 2 (max 10
                // allows 12).
                const int plus = (5 - 7) + 4;
                int max = itemDO.max + plus;
                if (itemIDLV[i + itemCheck] > max) itemIDLV[i + itemCheck] = max;
            }
        }
        Debug.Log("アイテムデータ変更処理完了");
    }

    public void hukugen() {
        // Restoration is only attempted with at least 5 zero-level items, playHour (getPlayTime()
        // divided by 3600) above 24, and a nonzero getPto15(11) value.
        int hasonTimes = getHasonTimes();
        if (hasonTimes >= 1) {
            Debug.Log("アイテム破損数:" + hasonTimes);
        }
        if (hasonTimes < 5) {
            return;
        }

        MainGame mainC = StaticMana.inst.kakeraParameMane.mainC;
        float playHour = mainC.mainParaMana.getPlayTime() / 3600;
        Debug.Log("プレイ時間:" + playHour);

        if (playHour <= 24) return;

        {
            // Only logged; this sum takes no part in any decision.
            int saveLvSum = DataVIro81Wrapper.itemLvSum;
            Debug.Log("保存しているアイテムLV合計:" + saveLvSum);
        }

        int saveClearTimes = mainC.mainParaMana.getCurrentVarInt();
        int currentPlayerID = PlayerIDMana.GetSaveCheckID();
        int fireSword = (int)DataVIro81Wrapper.inst.getPto15(11);
        Debug.Log("ファイアーソードの数:" + fireSword);
        if (fireSword == 0) return;
        bool hukugenOn = false;

        if (hasonTimes >= 5) {
            Debug.Log("itemIDLV_P47で復元開始");
            // Slots read from the snapshot: [5] at 1 or more aborts the whole method, [1] must
            // equal the player ID, [2] and [3] must not exceed the current clear count, and [196]
            // only logs on mismatch. Levels come from slots 150-299.
            int[] P47_ITEM = ES2Load.LoadIntArray(itemMax, "P47");
            bool IDcheckZero = false;

            if (P47_ITEM[5] >= 1) return;

            if (P47_ITEM[1] != currentPlayerID) IDcheckZero = true;
            if (P47_ITEM[196] != fireSword) {
                Debug.LogError("ファイアーソードと同じじゃない");
            }
            if (P47_ITEM[2] > saveClearTimes) IDcheckZero = true;
            if (P47_ITEM[3] > saveClearTimes) IDcheckZero = true;

            if (IDcheckZero == false) {
                // Raise-only merge: a snapshot value never lowers a level.
                for (int i = itemCheck; i < itemMax; i++) {
                    if (P47_ITEM[i] > itemIDLV[i]) {
                        itemIDLV[i] = P47_ITEM[i];
                        hukugenOn = true;
                    }
                }
            }
        }

        // The count is taken again after the first restore, so "mCA" is tried only while at least
        // 5 items still read level 0.
        hasonTimes = getHasonTimes();
        //除外した上で、もう一度復元
        if (hasonTimes >= 5) {
            Debug.Log("itemIDLV_P47Sで復元開始");
            // Same checks as the "P47" pass, except that slot 5 is not consulted.
            int[] P47S_ITEM = ES2Load.LoadIntArray(itemMax, "mCA");
            bool IDcheckZero = false;
            if (P47S_ITEM[1] != currentPlayerID) IDcheckZero = true;         // playerid

            if (P47S_ITEM[196] != fireSword) {
                Debug.LogError("ファイアーソードと同じじゃない");
            }

            if (P47S_ITEM[2] > saveClearTimes) IDcheckZero = true;
            if (P47S_ITEM[3] > saveClearTimes) IDcheckZero = true;
            if (IDcheckZero == false) {
                for (int i = itemCheck; i < itemMax; i++) {
                    if (P47S_ITEM[i] > itemIDLV[i]) {
                        itemIDLV[i] = P47S_ITEM[i];
                        hukugenOn = true;
                    }
                }
            }
        }

        {//最大数を超えたアイテム
            // Clamps restored levels to max without the +2 allowance used on awake.
            if (hukugenOn) {
                ItemData_DO[] itemsA = StaticMana.inst.kakeraParameMane.itemDataMana.GetItemData_DO_A();
                for (int i = 0; i < itemsA.Length; i++) {
                    ItemData_DO itemDO = itemsA[i];
                    if (itemDO.max != 0 && itemIDLV[i + itemCheck] > itemDO.max) {
                        itemIDLV[i + itemCheck] = itemDO.max;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks getItemID until the first -1 and counts IDs whose level slot 150 + ID is 0. For
    /// example, with IDs [3, 8, -1], slot 153 at 0 and slot 158 at 4, the count is 1.
    /// </summary>
    private int getHasonTimes() {
        int hasonTimes = 0;
        for (int i = 0; i < itemCheck; i++) {
            int itemID = getItemID[i];
            if (itemID != -1) {
                int lv = itemIDLV[itemID + itemCheck];
                if (lv == 0) hasonTimes++;
            } else break;
        }
        return hasonTimes;
    }

    public void galbetiaStart() {
    }


    //全アイテムIDを取得
    public int[] getItemIDA() {
        // Returns a copy, so changes by the caller do not reach getItemID.
        int[] item = new int[itemCheck];
        for (int i = 0; i < itemCheck; i++) {
            item[i] = getItemID[i];
        }
        return item;
    }

    //全アイテムLVを取得
    public int[] getItemLVA() {
        // Element i is the level of item ID i, copied from slot 150 + i.
        int[] item = new int[itemCheck];
        for (int i = 0; i < itemCheck; i++) {
            item[i] = itemIDLV[i + itemCheck];
        }
        return item;
    }

    //全アイテムLVを取得
    public int[] getItemLV_ALL_A() {
        // Returns the live array itself, so writes by the caller change this object's levels.
        return itemIDLV;
    }

    //全アイテムLVを取得…プレーが破損する前に取った情報
    public int[] getItemLV_ALL_A2() {
        // Reads the stored itemIDLVB at 300 slots, not the merged in-memory levels.
        int[] P47 = ES2VarIroTest.LoadIntArray(itemMax, "itemIDLVB");
        return P47;
    }

    public int[] getItemLV_ALL_A3() {
        // Returns the "P47" snapshot as stored, without the identity checks that hukugen applies.
        int[] P47 = ES2VarIroTest.LoadIntArray(itemMax, "P47");
        return P47;
    }

    public int[] getItemLV_ALL_A4() {
        int[] P47 = ES2VarIroTest.LoadIntArray(itemMax, "mCA");
        return P47;
    }
}
