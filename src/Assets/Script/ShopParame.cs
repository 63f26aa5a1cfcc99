/*
 * Plain data holder, not a Unity component, with no logic linking its fields.
 */
using DG.Tweening;
using UnityEngine;

public class ShopParame
{
    public int contentID;
    /// <summary>
    /// Created with 0 on construction; readonly stops the reference from being replaced.
    /// </summary>
    public readonly BigDoubleGALBETIA i1 = new BigDoubleGALBETIA(0);
    public int daiyaCost;
    public string strCost;
    public string name;
    public string setumei;
}
