/*
 * Plain data record, not a component, whose single constructor sets id, mainData, the
 * SoldierParam2 link and lv.
 */
using UnityEngine;

public class dataMyPrame
{
    public bool mainData;
    public int id;

    public SoldierParam2 soldierParam2;

    /// <summary>
    /// Each BigDoubleGALBETIA field is allocated with 0 per instance; readonly blocks replacing it.
    /// </summary>
    public readonly BigDoubleGALBETIA hp = new BigDoubleGALBETIA(0);
    public readonly BigDoubleGALBETIA atk = new BigDoubleGALBETIA(0);
    public float speed;
    public float addTime;

    public dataMyPrame(int id, bool mainData, SoldierParam2 soldierParam2)
    {
        this.mainData = mainData;
        // Stored as given; a null argument is not rejected.
        this.soldierParam2 = soldierParam2;
        // lv starts at -1 rather than the int default 0.
        lv = -1;
        this.id = id;
    }

    public int lv;

    public bool coinDataOnly;
    public readonly BigDoubleGALBETIA coinNextCost = new BigDoubleGALBETIA(0);
}
