/*
 * Holds shared static vectors, three big-number values, a string-to-Sprite dictionary and two
 * FastString buffers, created once when the class is first used.
 */
using System.Collections.Generic;
using UnityEngine;
public class GALBETIATemp {
    public static readonly Vector3 v3_111 = new Vector3(1,1,1);
    public static readonly Vector2 v2_11 = new Vector2(1,1);
    public static readonly Vector2 v2_00 = new Vector2(0,0);
    /// <summary>
    /// The default constructors give zero vectors, so v21 equals v2_00 and v31 is (0,0,0).
    /// </summary>
    public static readonly Vector2 v21 = new Vector2();
    public static readonly Vector3 v31 = new Vector3();

    public static readonly BigDoubleGALBETIA bigDouble1 = new BigDoubleGALBETIA(0);
    public static readonly BigDoubleGALBETIA bigDouble2 = new BigDoubleGALBETIA(0);
    public static readonly BigDoubleGALBETIA bigDouble3 = new BigDoubleGALBETIA(0);

    /// <summary>
    /// readonly fixes only the field, so entries can still be added and removed.
    /// </summary>
    public static readonly Dictionary<string ,Sprite> dictStrSp = new Dictionary<string, Sprite>();

    /// <summary>
    /// These fields are not readonly and can be reassigned.
    /// </summary>
    public static FastString fStr64 = new FastString(64);
    public static FastString fStr12 = new FastString(12);
}
