/*
 * Converts a Dictionary<int, List<int>> to a string and back, finds the minimum of a float array
 * and declares an empty shuffle. Both conversions reuse one static FastString buffer, so
 * overlapping calls would share it.
 */
using System;
using System.Collections.Generic;

public class GALBETIAArray {
    static FastString tempFastString = new FastString(32);
    public static void shuffle<T>(List<T> list) {
    }

    
    /// <summary>
    /// Example: {0:[5,6], 2:[7]} builds ",0[5,6],2[7]" with len = 2, giving "3,0[5,6],2[7]". An
    /// empty dictionary gives "1", and an empty list fails at list[0].
    /// </summary>
    public static string Str_FromDictIntLInt(Dictionary<int ,List<int>>d) {
        tempFastString.Clear();

		int len =0;
		foreach(KeyValuePair<int ,List<int>> p in d) {
            int count = p.Key;
			if (len<count)len=count;
			tempFastString.Append(",").Append(count);
			List <int>list = p.Value;
            tempFastString.Append("[").Append(list[0]);
			for (int j=1; j<list.Count; j++) {
                tempFastString.Append(",").Append(list[j]);
			}
            tempFastString.Append("]");
		}
        return (len + 1) + tempFastString.ToString();
	}

    public static Dictionary<int ,List<int>> DictIntLInt_FromStr(string s) {
        Dictionary<int ,List<int>> d = new Dictionary<int ,List<int>>();
        if (s==string.Empty)return d;
        // The leading number is one more than the largest key, so it sets how many keys are tried.
        int length = int.Parse(s.IndexOf(',') < 0 ? s : s.Substring(0, s.IndexOf(',')));
        for (int i=0; i<length; i++) {

            // Looks for ",i[" for each i from 0 up to length - 1, so negative keys or keys at or
            // above the count are never read. Parsing "3,0[5,6],2[7]" finds 0 → [5,6], skips the
            // missing 1 and finds 2 → [7].
            string str = tempFastString.Clear().Append(",").Append(i).Append("[").ToString();
			int index = s.IndexOf(str);
			if (index>0) {
				string chara = s.Substring(index);

				int charaL = str.Length;
				// Takes the text from just after ",i[" up to the first ']' after it.
				chara=chara.Substring(charaL,chara.IndexOf(']')-charaL);

				string[] ka = chara.Split(',');

				List <int>list = new List<int>();
				for (int j=0; j<ka.Length; j++) {
					list.Add(int.Parse(ka[j]));
				}
				d.Add(i, list);
			}

		}
		return d;
	}

    /// <summary>
    /// Starts from a[0], so an empty array throws.
    /// </summary>
    public static float MinArray(float[] a) {
        float hikaku = a[0];
        for (int i = 1; i < a.Length;i++ ) {
            if (a[i] < hikaku) {
                hikaku = a[i];
            }
        }
        return hikaku;
    }
}
