/*
 * Plain data class with no constructor or logic, so every field starts at its default.
 */
using UnityEngine;

public class SoldierParam2
{
    public string name;

    /// <summary>
    /// Both double arrays stay null until assigned; no length is checked here.
    /// </summary>
    public double[] kHP1;

    /// <summary>
    /// Floats default to 0 unless set.
    /// </summary>
    public float kHP2;
    public float kHP3;

    public double[] kATK1;

    public float kATK2;
    public float kATK3;
    public float kATK4;

    public float skill1;
    public float skill2;
    public float skill3;
    public float skill4;
    public float skill5;
    public float skill6;
    public float skill7;
    public float skill8;
    public float skill9;
    public float skill10_1;
    public float skill10_2;
    public float skill11_1;
    public float skill11_2;
}
