/*
 * Holds one skill's level, values, cost and display text; setPrame resets the numeric fields in
 * one call.
 */
using UnityEngine;

public class SkillParame
{
	public int contentID;

	public int lv;

	public int maxlv;

	public float i1;

	public float i2;

	public int zyoukeni1;

	public readonly BigDoubleGALBETIA coinNextCost = new BigDoubleGALBETIA(0.0);

	public int backColor;

	public string name;

	public string setumei;

	public string prmae;

	public string zyouken;

	/// <summary>
	/// Copies coin into coinNextCost and floors it; omitted zyoukeni1 and maxlv reset to 0.
	/// </summary>
	public SkillParame setPrame(int contentID, int lv, float i1, float i2, BigDoubleGALBETIA coin, int zyoukeni1 = 0, int maxlv = 0)
	{
		this.contentID = contentID;
		this.lv = lv;
		this.i1 = i1;
		this.i2 = i2;
		this.zyoukeni1 = zyoukeni1;
		this.maxlv = maxlv;
		this.coinNextCost.@set(coin);
		this.coinNextCost.floor();
		return this;
	}
}
