/*
 * Returns the player ID stored in pto15[1], creating and saving a random one on first use, and
 * formats it for display.
 */
using UnityEngine;

//プレイヤーID　DataVIro81のpto15[1]に保存、無ければ初回に作る
public class PlayerIDMana
{
    const int ptoID = 1;

    //サーバーに送るID(s_id)
    public static double GetID()
    {
        double id = DataVIro81.inst.pto15[ptoID];
        // On first use, Random.Range with int bounds gives 100000000 to 999999999, always nine
        // digits, and it is saved at once.
        if (id <= 0)
        {
            //初回のみ作成 9桁
            id = Random.Range(100000000, 1000000000);
            DataVIro81.inst.pto15[ptoID] = id;
            DataVIro81.inst.SAVE();
        }
        return id;
    }

    //セーブデータに埋め込む確認用ID　読み込み時に比べる
    public static int GetSaveCheckID()
    {
        return (int)GetID();
    }

    //オプションに表示するID
    public static string GetOutID()
    {
        string s = GetID().ToString("000000000");
        // For example, 123456789 shows as 123-456-789.
        return s.Substring(0, 3) + "-" + s.Substring(3, 3) + "-" + s.Substring(6);
    }
}
