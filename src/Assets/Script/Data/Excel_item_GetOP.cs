/*
 * One Param row per ID in the param list, which DataTables.Load can fill by field name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// アイテムの売却・金の宝箱用の値
public class Excel_item_GetOP : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[Serializable]
	public class Param
	{
		public int ID;
		public int BoxGold1;
		public int BoxGold1_GetLV;
		public float BoxGold2_Min;
		public float BoxGold2_Max;
	}
}
