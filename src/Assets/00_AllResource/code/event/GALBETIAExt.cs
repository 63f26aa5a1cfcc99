/*
 * Turns an int into a char array of its decimal digits, with an optional leading '-' or 'x' and a
 * trailing '%', without allocating per call. It returns arrays from the preallocated pool ccc,
 * chosen by output length, so a later call that produces the same length overwrites an array
 * returned earlier. The static inst field is declared after ccc and num_char, so the constructor
 * finds both arrays already created when it fills them.
 */
using System;
using UnityEngine;

public class GALBETIAExt {
    
    /// <summary>
    /// The digit count is one more than the index of the first entry at or above num; for example,
    /// 345 first fits under 999 at index 2, giving 3 digits.
    /// </summary>
    static readonly int[] sizeTable = {9, 99, 999, 9999, 99999, 999999, 9999999, 99999999, 999999999, Int32.MaxValue };
    /// <summary>
    /// Holds 15 arrays of lengths 1 through 15, so an output of n characters uses ccc[n-1].
    /// </summary>
    static readonly char[][] ccc = new char[sizeTable.Length + 5][];
    static readonly char[] num_char = new char[13];
    static readonly GALBETIAExt inst = new GALBETIAExt();

    public GALBETIAExt() {
    
        for (int i=0; i<ccc.Length; i++) {
            ccc[i] = new char[i+1];
        }
        num_char[0] = '0';
        num_char[1] = '1';
        num_char[2] = '2';
        num_char[3] = '3';
        num_char[4] = '4';
        num_char[5] = '5';
        num_char[6] = '6';
        num_char[7] = '7';
        num_char[8] = '8';
        num_char[9] = '9';
        num_char[10] = '-';
        num_char[11] = '%';
        num_char[12] = 'x';
    }

    /// <summary>
    /// Expects num ≥ 0. It fills digits from the right using num % 10; for example, 407 produces
    /// '4','0','7' in a length-3 array.
    /// </summary>
    public static char[] GetCharA_Num(int num) {
        int deta;
        for (int i = 0;; i++) {
            if (num <= sizeTable[i]) {
                deta = i + 1;
                break;
            }

        }
        char[] cj = ccc[deta - 1];
        for (int j = deta - 1; j >= 0; j--) {
            cj[j] = num_char[num % 10];
            num = num / 10;
        }
        return cj;
    }
    public static char[] GetCharA_Num_OnMinus(int num) {

        // Positive and zero values go straight to GetCharA_Num; negatives are flipped and get one
        // extra slot for '-'.
        if (num < 0) {
            num *= -1;
        } else {
            return GetCharA_Num(num);
        }

        int deta;
        for (int i = 0;; i++) {
            if (num <= sizeTable[i]) {
                deta = i + 1;
                break;
            }
        }
        // Example: -42 gives 2 digits, uses the length-3 array and yields "-42".
        char[] cj = ccc[deta - 1 + 1];
        cj[0] = num_char[10];
        for (int j = deta - 1; j >= 0; j--) {
            cj[j+1] = num_char[num % 10];
            num = num / 10;
        }
        return cj;
    }

    public static char[] GetCharA_Num_OP(int num, bool x, bool Percent) {
        int deta;
        for (int i = 0;; i++) {
            if (num <= sizeTable[i]) {
                deta = i + 1;
                break;
            }
        }
        int c1c2 = 0;
        if (x) {
            c1c2 ++;
        }
        if (Percent) {
            c1c2++;
        }
        // Example: 25 with both x and Percent uses ccc[3] and yields "x25%"; with only Percent it
        // yields "25%".
        char[] cj = ccc[deta - 1 + c1c2];

        int k = 0;
        if (x) {
            cj[0] = num_char[12];
            k++;
        }
        for (int j = deta - 1; j >= 0; j--) {
            cj[j+k] = num_char[num % 10];
            num = num / 10;
        }
        if (Percent) {
            cj[cj.Length-1] = num_char[11];
        }
        return cj;
    }

}
