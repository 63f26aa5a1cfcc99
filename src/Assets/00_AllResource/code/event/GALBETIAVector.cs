/*
 * Static Vector3 helpers: x/y add or subtract with a fixed z, and a weighted blend of two vectors.
 */
using UnityEngine;

// 画面上のエフェクト移動用のベクトル計算（zは手前の10に固定）
public class GALBETIAVector {
    public static Vector3 MinusXY_Z10(Vector3 a, Vector3 b) {
        return new Vector3(a.x - b.x, a.y - b.y, 10f);
    }

    public static Vector3 PlusXY_Z10(Vector3 a, Vector3 b) {
        return new Vector3(a.x + b.x, a.y + b.y, 10f);
    }

    //aとbをそれぞれの割合で合わせる
    public static Vector3 Wariai(Vector3 a, float aWariai, Vector3 b, float bWariai) {
        // The weights are not normalized; 0.25 and 0.75 give the point three quarters of the way
        // from a to b, and z is blended too.
        return new Vector3(a.x * aWariai + b.x * bWariai, a.y * aWariai + b.y * bWariai, a.z * aWariai + b.z * bWariai);
    }
}
