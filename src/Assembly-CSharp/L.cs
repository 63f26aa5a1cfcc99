using UnityEngine;

// 言語
public class L : MonoBehaviour
{
	// TODO(skeleton) issue 5
	public static int getContry() { return -1; }
	public void chengLang(int num) { }
	public static string g(string key) { return key; }
	public static string gTMP(string key) { return key; }
	public static string g_item(string key) { return key; }
	public static string getStr_FirstL_TMP(string key, int mode) { return key; }
	public static float LZ(float ja, float en, float zhCN, float zhTW, float ko, float es, float id) { return ja; }
	public static string Tani(BigDoubleGALBETIA x) { return string.Empty; }
	public static string Tani(double x) { return string.Empty; }
	public static int[] TaniA(BigDoubleGALBETIA x) { return new int[0]; }
	public static int[] TaniASprit(int[] a) { return a; }
}
