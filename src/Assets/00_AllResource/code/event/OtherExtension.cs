/*
 * Extension helpers that change one part of a Unity struct property (alpha, position, scale or
 * size), plus small array and string utilities. Each setter reads the struct, edits the copy and
 * assigns it back, because editing a returned Color or Vector3 in place would not change the
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// エンジンの型への拡張メソッドなど
public static class OtherExtension {
    //---色のアルファだけ変える
    public static void setColorA(this Graphic graphic, float a) {
        Color c = graphic.color;
        c.a = a;
        graphic.color = c;
    }

    public static void setColorA(this SpriteRenderer sr, float a) {
        Color c = sr.color;
        c.a = a;
        sr.color = c;
    }

    //---位置・大きさ
    public static void setLocal(this Transform tf, float x, float y) {
        Vector3 v = tf.localPosition;
        v.x = x;
        v.y = y;
        tf.localPosition = v;
    }

    public static void setLocalX(this Transform tf, float x) {
        Vector3 v = tf.localPosition;
        v.x = x;
        tf.localPosition = v;
    }

    public static void setPosXY(this Transform tf, Vector3 pos) {
        // Sets the world position, unlike setLocal; z stays as it was.
        Vector3 v = tf.position;
        v.x = pos.x;
        v.y = pos.y;
        tf.position = v;
    }

    public static void setScale(this Transform tf, float s) {
        // Sets all three axes, while setLocalScale keeps z.
        tf.localScale = new Vector3(s, s, s);
    }

    public static void setLocalScale(this Transform tf, float s) {
        tf.setLocalScale(s, s);
    }

    public static void setLocalScale(this Transform tf, float x, float y) {
        Vector3 v = tf.localScale;
        v.x = x;
        v.y = y;
        tf.localScale = v;
    }

    public static void setLocalScaleX(this Transform tf, float x) {
        Vector3 v = tf.localScale;
        v.x = x;
        tf.localScale = v;
    }

    public static void setHeight(this RectTransform rt, float w, float h) {
        rt.sizeDelta = new Vector2(w, h);
    }

    public static void SetH(this RectTransform rt, float h) {
        Vector2 s = rt.sizeDelta;
        s.y = h;
        rt.sizeDelta = s;
    }

    //---配列・文字列
    public static bool FindStr(string[] strA, string s) {
        // A null array counts as not found.
        return strA != null && Array.IndexOf(strA, s) >= 0;
    }

    //クリアしてから追加
    public static FastString CA(this FastString fs, string s) {
        return fs.Clear().Append(s);
    }

    public static int[] DeepCopy(this int[] a) {
        // Clone makes a new array, and ints are values, so edits to the copy leave the original
        // unchanged; null stays null.
        return a == null ? null : (int[])a.Clone();
    }

    public static string ChengeTA_String(this int[] a) {
        // Joins with commas, so {1,2,3} gives "1,2,3"; null and an empty array both give an empty
        // string.
        return a == null ? string.Empty : string.Join(",", a);
    }
}
