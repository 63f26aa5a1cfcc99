/*
 * Keeps the chosen language in the static contry and formats large numbers with units. Awake takes
 * the saved choice or, failing that, the device language. LZ uses contry to pick one of seven
 * per-language values, and the lookups g, gTMP and g_item hand back their key. Tani writes a
 * BigDoubleGALBETIA as its top two unit groups, while TaniA emits the same content as glyph
 * numbers, rightmost first, for DamegeText. TaniA and TaniASprit share the static buffer temp and
 * copy out of it before returning.
 */
using System;
using UnityEngine;

// 言語
// 国番号 0:日本語 1:英語 2:中国語(簡体) 3:中国語(繁体) 4:韓国語 5:スペイン語 6:インドネシア語
// キーは日本語の文そのもの　翻訳データは持っていないので、どの言語でもキーの文を返す
public class L : MonoBehaviour
{
	//-1:まだ決まっていない
	static int contry = -1;

	//単位 日本語は4桁ごと、他は3桁ごと　その後はa～z、zの後はaa,ab…
	static readonly string[] taniJ = { "万", "億", "兆", "京" };
	static readonly string[] taniE = { "K", "M", "B", "T" };

	//DamegeTextの文字番号 0～9数字 10～13単位 14～39 a～z
	const int spTani = 10;
	/// <summary>
	/// Letters a to z take numbers 14 to 39, so 39 is z and anything above spMax is a unit past z.
	/// </summary>
	const int spAlpha = 14;
	const int spMax = 39;

	static readonly int[] temp = new int[12];

	private void Awake()
	{
		//選んだ言語(ボタン番号+1)、-2なら未選択なので端末の言語
		int setLange = DataVIro13.inst.setLange;
		// A saved 2 gives contry 1, English; 0 and -2 fall to the device language.
		if (setLange > 0)
		{
			contry = setLange - 1;
		}
		else
		{
			contry = getSystemContry();
		}
	}

	static int getSystemContry()
	{
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Japanese:
			return 0;
		// Plain Chinese counts as simplified, and every unlisted language becomes 1, English.
		case SystemLanguage.Chinese:
		case SystemLanguage.ChineseSimplified:
			return 2;
		case SystemLanguage.ChineseTraditional:
			return 3;
		case SystemLanguage.Korean:
			return 4;
		case SystemLanguage.Spanish:
			return 5;
		case SystemLanguage.Indonesian:
			return 6;
		}
		return 1;
	}

	public static int getContry()
	{
		return contry;
	}

	//num:選んだボタン番号+1(セーブする値と同じ)
	public void chengLang(int num)
	{
		contry = num - 1;
	}

	public static string g(string key)
	{
		return key;
	}

	public static string gTMP(string key)
	{
		return key;
	}

	//アイテム名 "con{id}name"、説明 "con{id}setu"
	public static string g_item(string key)
	{
		return key;
	}

	//mode:文字の種類　翻訳データが無いのでどれもキーの文
	public static string getStr_FirstL_TMP(string key, int mode)
	{
		return gTMP(key);
	}

	//言語ごとの数値(位置ずれなど)
	public static float LZ(float ja, float en, float zhCN, float zhTW, float ko, float es, float id)
	{
		// Before Awake, contry is -1, so LZ returns the Japanese value then, as it does for 0.
		switch (contry)
		{
		case 1:
			return en;
		case 2:
			return zhCN;
		case 3:
			return zhTW;
		case 4:
			return ko;
		case 5:
			return es;
		case 6:
			return id;
		}
		return ja;
	}

	//================単位==================

	static int taniKeta()
	{
		return contry == 0 ? 4 : 3;
	}

	//上から2つの位を出す　戻り値は上の単位番号(0なら単位なし)
	static int taniUeSita(BigDoubleGALBETIA x, out double ue, out double sita)
	{
		int keta = taniKeta();
		// With keta 3 and sumKETA 7, t is 2 and e below is 3.
		int t = (x.sumKETA - 1) / keta;
		if (t <= 0)
		{
			ue = Math.Floor(x.num * BigDoubleGALBETIA.pow10[x.zeroKETA]);
			sita = 0;
			return 0;
		}
		int e = (t - 1) * keta;
		double q;
		// The branch keeps the pow10 index non-negative, multiplying when zeroKETA is at least e
		// and dividing otherwise.
		if (x.zeroKETA >= e)
		{
			q = Math.Floor(x.num * BigDoubleGALBETIA.pow10[x.zeroKETA - e]);
		}
		else
		{
			q = Math.Floor(x.num / BigDoubleGALBETIA.pow10[e - x.zeroKETA]);
		}
		double w = BigDoubleGALBETIA.pow10[keta];
		ue = Math.Floor(q / w);
		sita = q - ue * w;
		return t;
	}

	static string taniStr(int t)
	{
		if (t <= 0)
		{
			return string.Empty;
		}
		// t 1 to 4 are the named units, t 5 is "a", t 30 is "z", t 31 is "aa" and t 32 is "ab".
		int n = t - 1;
		if (n < 4)
		{
			return contry == 0 ? taniJ[n] : taniE[n];
		}
		n -= 4;
		if (n < 26)
		{
			return ((char)('a' + n)).ToString();
		}
		return ((char)('a' + n / 26 - 1)).ToString() + (char)('a' + n % 26);
	}

	public static string Tani(BigDoubleGALBETIA x)
	{
		double ue, sita;
		int t = taniUeSita(x, out ue, out sita);
		string s = ue + taniStr(t);
		if (sita > 0)
		{
			// With English, t 2, ue 1 and sita 5, the result is "1M005K"; the lower part is padded
			// to keta digits, and a zero lower part is left out.
			s += sita.ToString().PadLeft(taniKeta(), '0') + taniStr(t - 1);
		}
		return s;
	}

	//int,floatもここ　単位が付かない大きさなら小数2桁まで
	public static string Tani(double x)
	{
		// Values below one unit keep up to two decimals, as 12.5 gives "12.5" and 7 gives "7".
		if (x < BigDoubleGALBETIA.pow10[taniKeta()])
		{
			return x.ToString("0.##");
		}
		return Tani(BigDoubleGALBETIA.getGALBETIA(x));
	}

	//DamegeTextの文字番号　右の文字から入る
	//zより後の単位は40以上の番号のまま(TaniASpritで2文字に分ける)
	public static int[] TaniA(BigDoubleGALBETIA x)
	{
		double ue, sita;
		int t = taniUeSita(x, out ue, out sita);
		int len = 0;
		if (sita > 0)
		{
			if (t > 1)
			{
				// With t 2, ue 1 and sita 234 at three digits a unit, temp becomes 10, 4, 3, 2,
				// 11, 1, read right to left as 1, upper unit, 234, lower unit; with t 1 no lower
				// unit glyph is written.
				temp[len++] = taniSp(t - 1);
			}
			int sitaStart = len;
			len = setSpNum(sita, len);
			while (len - sitaStart < taniKeta()) temp[len++] = 0;//下の桁を0で埋める
		}
		if (t > 0)
		{
			temp[len++] = taniSp(t);
		}
		len = setSpNum(ue, len);

		int[] a = new int[len];
		Array.Copy(temp, a, len);
		return a;
	}

	static int taniSp(int t)
	{
		int n = t - 1;
		if (n < 4)
		{
			return spTani + n;
		}
		// t 5 maps to 14, a, and t 31 to 40, past spMax, which TaniASprit later splits.
		return spAlpha + n - 4;
	}

	static int setSpNum(double num, int len)
	{
		// The do-while writes at least one digit, so 0 still shows as "0", lowest digit first.
		do
		{
			temp[len++] = (int)(num % 10);
			num = Math.Floor(num / 10);
		} while (num > 0);
		return len;
	}

	//90桁以上　zより後の単位を2文字(aa,ab…)に分ける
	public static int[] TaniASprit(int[] a)
	{
		int len = 0;
		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] > spMax)
			{
				// For 40, n is 26, which gives 14 then 14, read as "aa"; 41 gives 15 then 14, read
				// as "ab", matching taniStr.
				int n = a[i] - spAlpha;
				temp[len++] = spAlpha + n % 26;
				temp[len++] = spAlpha + n / 26 - 1;
			}
			else
			{
				temp[len++] = a[i];
			}
		}
		// When nothing was split, the input array itself is returned rather than a copy.
		if (len == a.Length)
		{
			return a;
		}
		int[] r = new int[len];
		Array.Copy(temp, r, len);
		return r;
	}
}
