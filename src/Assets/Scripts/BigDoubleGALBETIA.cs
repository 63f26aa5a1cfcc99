/*
 * Stores a number as num times 10^zeroKETA, keeping at most 16 integer digits in num and the total
 * digit count in sumKETA. set(double) and each arithmetic method renormalize after every change:
 * surplus digits move from num into zeroKETA, and when num shrinks the exponent is pulled back
 * into num. Operators and several helpers write into shared static scratch instances instead of
 * allocating, so a value they return stays valid only until the next call reusing that instance.
 * Values persist as a three-element double array through ES2Load.
 */
using UnityEngine;

public class BigDoubleGALBETIA {
    /// <summary>
    /// Mantissa; after renormalization it has at most activeLimit (16) integer digits.
    /// </summary>
    public double num;
    /// <summary>
    /// Power of ten factored out of num; stays 0 while the value fits in 16 digits.
    /// </summary>
    public int zeroKETA;
    /// <summary>
    /// Integer digit count of the whole value (num's digits plus zeroKETA); comparisons and
    /// GetWariai rank values by it.
    /// </summary>
    public int sumKETA;
    /// <summary>
    /// Reused by save and getSaveArray, so an array returned by getSaveArray changes on the next
    /// such call on this instance.
    /// </summary>
    private double[] saveDoubleArray = new double[3];

    public BigDoubleGALBETIA(double p = 0) {
        set(p);
    }

    public BigDoubleGALBETIA(BigDoubleGALBETIA p) {
        set(p);
    }
    /// <summary>
    /// Built before pow10 is filled, since static initializers run in textual order; this works
    /// because set(0) takes the zero branch and never reads pow10.
    /// </summary>
    static BigDoubleGALBETIA temp = new BigDoubleGALBETIA(0);
    const int activeLimit = 16;
    /// <summary>
    /// Exponent gap beyond which the smaller operand is dropped in plu and mainasu; it also keeps
    /// pow10 lookups below the table length of 300.
    /// </summary>
    const int keisanLimit = 290;

    public static double[] pow10 = setpow10();

    /// <summary>
    /// Entry i holds 10^i for i from 0 to 299.
    /// </summary>
    public static double[] setpow10() {
        double[] dA = new double[300];
        dA[0] = 1;
        for (int i = 1; i < 300; ++i) {
            dA[i] = dA[i - 1] * 10;
        }
        return dA;
    }
    public void saveTag(int fileID, string key) {
        // The same tag under different fileIDs maps to separate keys.
        key = ES2VarIro.headname + fileID + "?tag=" + key;
        save(key);
    }
    public void save(string key) {

        saveDoubleArray[0] = num;
        saveDoubleArray[1] = zeroKETA;
        saveDoubleArray[2] = sumKETA;
        ES2Load.Save<double>(saveDoubleArray, key);
    }

    public double[] getSaveArray() {
        saveDoubleArray[0] = num;
        saveDoubleArray[1] = zeroKETA;
        saveDoubleArray[2] = sumKETA;
        return saveDoubleArray;
    }
    public double[] GetDoubleA(double[] A) {
        if (A == null) {
            A = new double[3];
        }
        A[0] = num;
        A[1] = zeroKETA;
        A[2] = sumKETA;
        return A;
    }

    public void loadTag(int fileID, string key) {
        key = ES2VarIro.headname + fileID + "?tag=" + key;
        load(key);
    }

    public void load(string key) {

        // When fileCheck fails the fields keep their previous values.
        if (ES2Load.fileCheck(key)) {

            double[] vA = ES2Load.LoadDoubleArray(3, key);
            num = vA[0];
            zeroKETA = (int)vA[1];
            sumKETA = (int)vA[2];
            // An infinite num is run through set, which clamps it and recomputes zeroKETA and
            // sumKETA, replacing the loaded ones.
            if (double.IsInfinity(num)) {
                set(num);
            }
        }
    }
    public double getMonitorData() {
        // A plain sum of the three fields, not the represented value.
        return num + zeroKETA + sumKETA;
    }
    public bool getDataON() {
        // Nonzero digit fields count as data even when num is 0.
        if (zeroKETA + sumKETA != 0) {
            return true;
        } else if (num != 0) {
            return true;
        }
        return false;
    }

    public void setSaveArray(double[] saveArray) {
        // A wrong length is only logged; the three elements are still read, so an array shorter
        // than 3 throws IndexOutOfRangeException.
        if (saveArray.Length != 3) {
            Debug.LogError("NotSaveArray");
        }
        this.num = saveArray[0];
        this.zeroKETA = (int)saveArray[1];
        this.sumKETA = (int)saveArray[2];
    }
    public static BigDoubleGALBETIA getGALBETIA(double p) {
        // Returns the shared temp, so the value is overwritten by the next getGALBETIA,
        // plu(double), mainasu(double) or double-operand operator call.
        temp.set(p);
        return temp;
    }

    /// <summary>
    /// Reads the layout written by save and getSaveArray without renormalizing; doubleA needs at
    /// least three elements.
    /// </summary>
    public BigDoubleGALBETIA set(double[] doubleA) {
        num = doubleA[0];
        zeroKETA = (int)doubleA[1];
        sumKETA = (int)doubleA[2];
        return this;
    }

    public BigDoubleGALBETIA set(BigDoubleGALBETIA p) {
        num = p.num;
        zeroKETA = p.zeroKETA;
        sumKETA = p.sumKETA;
        return this;
    }

    public BigDoubleGALBETIA set(double p) {
        num = p;




        // NaN becomes 0 and infinities clamp to the largest finite doubles, so Log10 below always
        // gets a finite input.
        if (double.IsNaN(num)) {
            num = 0;
            Debug.Log("エラー");
        } else if (double.IsInfinity(p)) {
            Debug.Log("エラー");
            if (double.IsPositiveInfinity(p)) {
                num = double.MaxValue;
            } else if (double.IsNegativeInfinity(p)) {
                num = double.MinValue;
            }
        }

        int ketaN;
        if (num == 0) {
            ketaN = 0;
        } else {
            // The int cast truncates toward zero. Example: 1.234e20 gives Log10 20.09, so ketaN
            // 21; del0 is 5, num becomes 1.234e15, zeroKETA 5, sumKETA 21.
            ketaN = (int)System.Math.Log10(num * (num >= 0 ? 1 : -1)) + 1;
        }
        zeroKETA = 0;
        int del0 = ketaN - activeLimit;
        if (del0 > 0) {
            zeroKETA = del0;
            num /= pow10[zeroKETA];
        }
        sumKETA = ketaN;
        return this;
    }


    static BigDoubleGALBETIA pulasutemp = new BigDoubleGALBETIA(0);
    public static BigDoubleGALBETIA operator +(BigDoubleGALBETIA z, double p) {
        // When the left operand is the previous result held in pulasutemp, that object is left as
        // it was and a fresh instance takes the new sum and becomes the shared one.
        if (ReferenceEquals(pulasutemp, z)) {
            pulasutemp = new BigDoubleGALBETIA(0);
        }
        return pulasutemp.set(z).plu(temp.set(p));
    }
    public static BigDoubleGALBETIA operator +(BigDoubleGALBETIA z, BigDoubleGALBETIA p) {
        if (ReferenceEquals(pulasutemp, z)) {
            pulasutemp = new BigDoubleGALBETIA(0);
        }
        return pulasutemp.set(z).plu(p);
    }
    public BigDoubleGALBETIA plu(double p) {
        return plu(temp.set(p));
    }
    public BigDoubleGALBETIA plu(BigDoubleGALBETIA p) {
        double m;
        // mOld is how many more powers of ten p carries than this; p.num is rescaled to this
        // exponent before adding.
        int mOld = p.zeroKETA - zeroKETA;
        int ketaN;
        if (mOld > 0) {
            // This is negligible next to p, so the result becomes p.
            if (mOld > keisanLimit) {
                set(p);
                return this;
            } else {
                m = p.num * pow10[mOld];
            }
        } else if (mOld < 0) {
            // p is negligible next to this, so nothing changes.
            if (mOld < -keisanLimit) {
                return this;
            }
            m = p.num / pow10[-mOld];
        } else {
            m = p.num;
        }

        num += m;
        // A zero result resets both digit fields, so it compares equal to a fresh 0.
        if (num == 0) {
            sumKETA = zeroKETA = 0;
            return this;
        }
        ketaN = (int)System.Math.Log10(num * (num >= 0 ? 1 : -1)) + 1;
        if (ketaN >= activeLimit) {
            int del0 = ketaN - activeLimit;
            if (del0 > 0) {
                num /= pow10[del0];
                zeroKETA += del0;
                ketaN -= del0;
            }
        } else if (zeroKETA > 0) {
            // Pulls exponent back into num up to 16 digits. Example: num 2e15, zeroKETA 5, plus
            // -1.99e15 at the same exponent leaves 1e13 (ketaN 14); del0 is 3, del0B 2, giving num
            // 1e15, zeroKETA 3, sumKETA 19.
            int del0 = ketaN + zeroKETA - activeLimit;
            if (del0 < 0) {
                del0 = 0;
            }
            int del0B = zeroKETA - del0;
            if (del0B > 0) {
                num *= pow10[del0B];
                zeroKETA -= del0B;
                ketaN += del0B;
            }
        }

        sumKETA = ketaN + zeroKETA;

        return this;
    }


    static BigDoubleGALBETIA mainasutemp = new BigDoubleGALBETIA(0);
    public static BigDoubleGALBETIA operator -(BigDoubleGALBETIA z, double p) {
        // Same fresh-instance rule as the addition operators, using mainasutemp.
        if (ReferenceEquals(mainasutemp, z)) {
            mainasutemp = new BigDoubleGALBETIA(0);
        }
        return mainasutemp.set(z).mainasu(temp.set(p));
    }
    public static BigDoubleGALBETIA operator -(BigDoubleGALBETIA z, BigDoubleGALBETIA p) {
        if (ReferenceEquals(mainasutemp, z)) {
            mainasutemp = new BigDoubleGALBETIA(0);
        }
        return mainasutemp.set(z).mainasu(p);
    }

    public BigDoubleGALBETIA mainasu(double p) {
        return mainasu(temp.set(p));
    }
    /// <summary>
    /// Mirrors plu with subtraction: same alignment, gap limits and renormalization.
    /// </summary>
    public BigDoubleGALBETIA mainasu(BigDoubleGALBETIA p) {
        double m;
        int mOld = p.zeroKETA - zeroKETA;
        int ketaN;
        if (mOld > 0) {
            if (mOld > keisanLimit) {
                set(p);
                // When p dwarfs this, the result is -p.
                num = -num;
                return this;
            } else {
                m = p.num * pow10[mOld];
            }
        } else if (mOld < 0) {
            if (mOld < -keisanLimit) {
                return this;
            }
            m = p.num / pow10[-mOld];
        } else {
            m = p.num;
        }

        num -= m;
        if (num == 0) {
            sumKETA = zeroKETA = 0;
            return this;
        }
        ketaN = (int)System.Math.Log10(num * (num >= 0 ? 1 : -1)) + 1;
        if (ketaN >= activeLimit) {
            int del0 = ketaN - activeLimit;
            if (del0 > 0) {
                num /= pow10[del0];
                zeroKETA += del0;
                ketaN -= del0;
            }
        } else if (zeroKETA > 0) {
            int del0 = ketaN + zeroKETA - activeLimit;
            if (del0 < 0) {
                del0 = 0;
            }
            int del0B = zeroKETA - del0;
            if (del0B > 0) {
                num *= pow10[del0B];
                zeroKETA -= del0B;
                ketaN += del0B;
            }
        }

        sumKETA = ketaN + zeroKETA;

        return this;
    }

    static BigDoubleGALBETIA kakerutemp = new BigDoubleGALBETIA(0);
    public static BigDoubleGALBETIA operator *(BigDoubleGALBETIA z, double p) {
        if (ReferenceEquals(kakerutemp, z)) {
            kakerutemp = new BigDoubleGALBETIA(0);
        }
        return kakerutemp.set(z).kakeru(p);
    }

    /// <summary>
    /// Scales num only; zeroKETA changes solely through the renormalization that follows.
    /// </summary>
    public BigDoubleGALBETIA kakeru(double m) {
        num *= m;

        if (num == 0) {
            sumKETA = zeroKETA = 0;
            return this;
        }

        int ketaN = (int)System.Math.Log10(num * (num >= 0 ? 1 : -1)) + 1;
        if (ketaN >= activeLimit) {
            int del0 = ketaN - activeLimit;
            if (del0 > 0) {
                num /= pow10[del0];
                zeroKETA += del0;
                ketaN -= del0;
            }
        } else if (zeroKETA > 0) {

            int del0 = ketaN + zeroKETA - activeLimit;
            if (del0 < 0) {
                del0 = 0;
            }
            int del0B = zeroKETA - del0;
            if (del0B > 0) {
                num *= pow10[del0B];
                zeroKETA -= del0B;
                ketaN += del0B;
            }
        }

        sumKETA = ketaN + zeroKETA;
        return this;
    }

    public BigDoubleGALBETIA kakeru(BigDoubleGALBETIA m) {
        num *= m.num;
        // Exponents add. Example: 1e15 with zeroKETA 5 times 2e15 with zeroKETA 10 gives num 2e30,
        // zeroKETA 15; ketaN 31 shifts 15 more, ending at 2e15, zeroKETA 30, sumKETA 46.
        zeroKETA += m.zeroKETA;

        if (num == 0) {
            sumKETA = zeroKETA = 0;
            return this;
        }

        int ketaN = (int)System.Math.Log10(num * (num >= 0 ? 1 : -1)) + 1;
        if (ketaN >= activeLimit) {
            int del0 = ketaN - activeLimit;
            if (del0 > 0) {
                num /= pow10[del0];
                zeroKETA += del0;
                ketaN -= del0;
            }
        } else if (zeroKETA > 0) {

            int del0 = ketaN + zeroKETA - activeLimit;
            if (del0 < 0) {
                del0 = 0;
            }
            int del0B = zeroKETA - del0;
            if (del0B > 0) {
                num *= pow10[del0B];
                zeroKETA -= del0B;
                ketaN += del0B;
            }
        }

        sumKETA = ketaN + zeroKETA;
        return this;
    }
    /// <summary>
    /// The first branch divides by 10^del0 through the exponent alone and ignores m; m is applied
    /// only when zeroKETA is too small, so both branches agree only if m equals 10^-del0.
    /// </summary>
    public BigDoubleGALBETIA kakeruWaru10(int del0, double m) {
        if (zeroKETA > del0) {
            zeroKETA -= del0;
            sumKETA -= del0;
        } else {
            return kakeru(m);
        }
        return this;
    }

    static BigDoubleGALBETIA tempGALBETIA = new BigDoubleGALBETIA(0);
    /// <summary>
    /// Leaves this unchanged and returns the shared tempGALBETIA, which the next getKakeru call on
    /// any instance overwrites.
    /// </summary>
    public BigDoubleGALBETIA getKakeru(double m) {
        tempGALBETIA.set(this);
        tempGALBETIA.kakeru(m);
        return tempGALBETIA;
    }

    /// <summary>
    /// Ratio t / tm. Digit counts 4 or more apart return fixed values instead of dividing: sumKETA
    /// 11 against 15 gives 0.0001, 10 against 15 gives 0.00001.
    /// </summary>
    public static double GetWariai(BigDoubleGALBETIA t, BigDoubleGALBETIA tm) {
        int sa = t.sumKETA;
        int sb = tm.sumKETA;
        if (t.num <= 0 && tm.num > 0) {
            return 0;
        }

        if (sa < sb - 4) {
            return 0.00001;
        } else if (sa < sb - 3) {
            return 0.0001;
        } else if (sa > sb + 4) {
            return 1000;
        } else if (sa > sb + 3) {
            return 100;
        } else {

            // Within range, the mantissa with the larger zeroKETA is scaled by the exponent gap
            // before dividing.
            int del0 = t.zeroKETA - tm.zeroKETA;
            if (del0 > 0) {
                return t.num * pow10[del0] / tm.num;
            } else if (del0 < 0) {
                return t.num / (tm.num * pow10[-del0]);
            }
            return t.num / tm.num;
        }
    }



    public BigDoubleGALBETIA floor() {
        // Only num is floored; zeroKETA and sumKETA are not recomputed.
        num = System.Math.Floor(num);
        return this;
    }

    public double getDouble() {
        // Values of 307 digits or more are returned as -1 instead of being expanded.
        if (sumKETA >= 307) {
            return -1;
        }
        return num * pow10[zeroKETA];
    }

    public double getDouble_MaxValueIfInfinty() {
        // An exponent beyond the pow10 table or an overflowing product both yield double.MaxValue.
        if (pow10.Length <= zeroKETA) {
            return double.MaxValue;
        }
        double d = num * pow10[zeroKETA];
        if (double.IsInfinity(d)) {
            return double.MaxValue;
        }
        return d;
    }

    public double getDouble_Fast() {
        // No guard: zeroKETA must be below 300 or the lookup throws.
        return num * pow10[zeroKETA];
    }
    public static bool operator <(BigDoubleGALBETIA z, double zx) {
        return z.isMyBig(zx) == -1;
    }
    public static bool operator >(BigDoubleGALBETIA z, double zx) {
        return z.isMyBig(zx) == 1;
    }
    public static bool operator <=(BigDoubleGALBETIA z, double zx) {
        return z.isMyBig(zx) <= 0;
    }
    public static bool operator >=(BigDoubleGALBETIA z, double zx) {
        return z.isMyBig(zx) >= 0;
    }
    public static bool operator ==(BigDoubleGALBETIA z, double zx) {
        return z.isMyBig(zx) == 0;
    }
    public static bool operator !=(BigDoubleGALBETIA z, double zx) {
        return z.isMyBig(zx) != 0;
    }



    public static bool operator <(BigDoubleGALBETIA z, BigDoubleGALBETIA zx) {
        return z.isMyBig(zx) == -1;
    }
    public static bool operator >(BigDoubleGALBETIA z, BigDoubleGALBETIA zx) {
        return z.isMyBig(zx) == 1;
    }
    public static bool operator <=(BigDoubleGALBETIA z, BigDoubleGALBETIA zx) {
        return z.isMyBig(zx) <= 0;
    }
    public static bool operator >=(BigDoubleGALBETIA z, BigDoubleGALBETIA zx) {
        return z.isMyBig(zx) >= 0;
    }

    public static bool operator ==(BigDoubleGALBETIA z, BigDoubleGALBETIA zx) {
        if (ReferenceEquals(z, zx)) {
            return true; // 参照が等しい
        }
        // Null operands are handled only here; the relational and double-operand operators call
        // isMyBig on z directly.
        if (ReferenceEquals(z, null) && ReferenceEquals(zx, null)) {
            return true;
        }
        if (ReferenceEquals(z, null) || ReferenceEquals(zx, null)) {
            return false;
        }
        return z.isMyBig(zx) == 0; // 値が等しい

    }

    public static bool operator !=(BigDoubleGALBETIA z, BigDoubleGALBETIA zx) {
        return !(z == zx);


    }

    static BigDoubleGALBETIA isMyBigTemp = new BigDoubleGALBETIA(0);
    public int isMyBig(double t) {
        // Below 307 digits the value expands to a double and compares directly; otherwise t goes
        // into the shared isMyBigTemp and is compared field by field.
        if (sumKETA >= 307) {
            return isMyBig(isMyBigTemp.set(t));
        }
        double a = num * pow10[zeroKETA];
        if (a > t) {
            return 1;
        } else if (a < t) {
            return -1;
        }
        return 0;
    }

    public int isMyBig(BigDoubleGALBETIA t) {

        // Zero operands are settled by sign first, since zero carries sumKETA 0.
        if (t.num == 0) {
            if (num == 0) {
                return 0;
            } else if (num > 0) {
                return 1;
            } else if (num < 0) {
                return -1;
            }
        } else if (num == 0) {
            if (t.num > 0) {
                return -1;
            } else if (t.num < 0) {
                return 1;
            }
        }

        if (t.num < 0 && num > 0) {
            return 1;
        } else if (t.num > 0 && num < 0) {
            return -1;
        }

        // For negatives more digits means a smaller value, so the digit-count result flips.
        if (num < 0 && t.num < 0) {// マイナス
            if (sumKETA > t.sumKETA) {
                return -1;
            } else if (sumKETA < t.sumKETA) {
                return 1;
            } else {
                if (num > t.num) {
                    return 1;
                } else if (num < t.num) {
                    return -1;
                } else {
                    return 0;
                }
            }
        } else if (sumKETA > t.sumKETA) {// プラス
                return 1;
        } else if (sumKETA < t.sumKETA) {
            return -1;
        } else {
            // Equal sumKETA is taken as equal scale, so the mantissas compare directly;
            // renormalization keeps zeroKETA at sumKETA minus 16 once a value exceeds 16 digits.
            if (num > t.num) {
                return 1;
            } else if (num < t.num) {
                return -1;
            } else {
                return 0;
            }
        }
    }


    public void trace(double s) {
        Debug.Log(System.Math.Floor(s));
    }
    public void trace(double ss, string s) {
        Debug.Log(System.Math.Floor(ss) + s);
    }
    public void trace(string s) {
        Debug.Log(s);
    }
    public void trace() {
        // Integer part of num followed by zeroKETA zeros: 1234 with zeroKETA 3 gives R:1234000.
        string bangoS = System.Math.Floor(num) + "";
        for (int i = 0; i < zeroKETA; ++i) {
            bangoS += "0";
        }
        trace(num + " zero:" + zeroKETA + "| R:" + bangoS);
    }
    public string gettrace() {
        double dt = getDouble();

        bool minus = dt < 0;
        if (minus) {
            dt *= -1;
        }

        int keta;
        if (dt == 0) {
            keta = 0;
        } else {
            // keta is the digit count of the expanded value, shown beside sumKETA; a value of 307
            // or more digits expands to -1, so keta shows 1.
            keta = (int)System.Math.Log10(dt) + 1;
        }
        if (minus) {
            dt *= -1;
        }

        return num + " zero:" + zeroKETA + " | R:" + getDouble() + " | SumKeta:" + sumKETA + " " + keta;
    }


    public string gettrace2() {
        // Same figures as gettrace, with the expanded value first.
        double dt = getDouble();

        bool minus = dt < 0;
        if (minus) {
            dt *= -1;
        }

        int keta;
        if (dt == 0) {
            keta = 0;
        } else {
            keta = (int)System.Math.Log10(dt) + 1;
        }
        if (minus) {
            dt *= -1;
        }

        return getDouble() + " | num:" + num + " | zero:" + zeroKETA + " | SumKeta:" + sumKETA + " " + keta;
    }

    public void traceR() {
        string bangoS = System.Math.Floor(num) + "";
        for (int i = 0; i < zeroKETA; ++i) {
            bangoS += "0";
        }
        trace(bangoS);
    }
    public string gettraceR() {
        // Returns the digit string without logging; Floor drops the fractional digits of num.
        string bangoS = System.Math.Floor(num) + "";
        for (int i = 0; i < zeroKETA; ++i) {
            bangoS += "0";
        }
        return bangoS;
    }


}
