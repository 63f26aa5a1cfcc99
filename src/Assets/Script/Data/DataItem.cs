/*
 * Item value table: param lists one Param per row, and the rows are plain public fields, so
 * DataTables.Load can set them by name from JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 装備アイテム（塔のかけら）の値
public class DataItem : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[Serializable]
	public class Param
	{
		public int id;
		public float droprank;
		public float droprank2;
		public float plusPara;
		public float plusPara2;
		public float plusLimitPara;
		public float plusLimitLine;
		public int max;
		public string parameMaeStr;
		public string prameAfterStr;
		public int sort;
	}
}
