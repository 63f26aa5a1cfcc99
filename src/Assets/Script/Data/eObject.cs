// ゲーム内のオブジェクトの番号
public class eObject
{
	//装備アイテム（塔のかけら）のID
	public enum Item { ID1 = 1, ID2 = 2, ID21 = 21, ID22 = 22, ID29 = 29, ID32 = 32, ID36 = 36, ID46 = 46 }

	//DataVIro81のpto15の番号
	public enum PtoObj { KUNA = 12 }
}
