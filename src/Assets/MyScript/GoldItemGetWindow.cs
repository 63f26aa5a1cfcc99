/*
 * Opens a gold treasure box. setStart records the floor and box LV and shows the window.
 * BUTTON_Open hides it, records level-1 boxes, draws one item by weight among those below their
 * cap, grants the count from GetTimes, and tells the window manager to close the box.
 */
using UnityEngine;
using UnityEngine.UI;

// 金の宝箱を開けるウインドウ
// LV1：ボスの階で手に入れた宝箱、LV2：ログインボーナスなどの宝箱（多めに入っている）
public class GoldItemGetWindow : MonoBehaviour
{
    public MainParameMana mainParaMana;
    public WindowUIMana windowUIMana;
    public ItemDataMana itemDataMana;

    public Text titleText;

    private int floor;
    private int boxLV;

    public void setStart(int floor, int boxLV)
    {
        this.floor = floor;
        this.boxLV = boxLV;
        titleText.text = L.g("黄金の宝箱") + " LV" + boxLV;
        gameObject.SetActive(true);
        // 戻るキーでも開ける（閉じると宝箱はなくなるので）
        AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Open);
    }

    public void BUTTON_Open()
    {
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        gameObject.SetActive(false);

        if (boxLV == 1)
        {
            // Only LV1 boxes record the floor and schedule a save.
            DataVIro81Wrapper.notUserGetGoldItemBestFloor = floor;
            DataVIro81.inst.DelaySAVE(0.3f);
        }

        int itemID = GetItemID();
        // When no item qualifies, nothing is granted, but the box is still closed.
        if (itemID >= 0)
        {
            mainParaMana.getGoldItem(itemID, GetTimes(itemID));
        }
        windowUIMana.goldTakarabakoWindowClose(boxLV);
    }

    //---BoxGold1 の重みで、LV上限に届いていないアイテムから選ぶ
    private int GetItemID()
    {
        ItemData_DO[] data = itemDataMana.GetItemData_DO_A();
        int sum = 0;
        for (int i = 0; i < data.Length; i++)
        {
            if (IsGetOK(data[i]))
            {
                sum += data[i].BoxGold1;
            }
        }
        if (sum <= 0)
        {
            return -1;
        }
        // Weighted pick: weights 3, 0 and 5 sum to 8, and the 0 entry is skipped; r = 4 minus 3
        // leaves 1, and minus 5 goes negative, so index 2 is chosen.
        int r = Random.Range(0, sum);
        for (int i = 0; i < data.Length; i++)
        {
            if (IsGetOK(data[i]))
            {
                r -= data[i].BoxGold1;
                if (r < 0)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    private bool IsGetOK(ItemData_DO d)
    {
        return d.BoxGold1 > 0 && (d.max == 0 || ItemFuncExtends.inst.getItemLV(d.ID) < d.max);
    }

    //---LV1は BoxGold1_GetLV 個、LV2はそれに BoxGold2_Min～Max 倍
    private int GetTimes(int itemID)
    {
        ItemData_DO d = itemDataMana.GetItemData_DO(itemID);
        int times = d.BoxGold1_GetLV;
        if (boxLV == 2)
        {
            // LV2 boxes scale the count by a random float and truncate it: 3 × 1.7 = 5.1 gives 5.
            times = (int)(times * Random.Range(d.BoxGold2_Min, d.BoxGold2_Max));
        }
        if (times < 1)
        {
            times = 1;
        }
        // Never passes the cap: max 10, current LV 8 and times 5 give 2.
        if (d.max != 0 && ItemFuncExtends.inst.getItemLV(itemID) + times > d.max)
        {
            times = d.max - ItemFuncExtends.inst.getItemLV(itemID);
        }
        return times;
    }
}
