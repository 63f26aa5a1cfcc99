/*
 * Row list pairing an ID and a type with seven skill strings per row, stored in param so
 * DataTables.Load can fill it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 兵士の種類とスキル（IDは-1の勇者から）
public class Excel_My2 : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[Serializable]
	public class Param
	{
		public int ID;
		public int Type;
		public string Skill1;
		public string Skill2;
		public string Skill3;
		public string Skill4;
		public string Skill5;
		public string Skill6;
		public string Skill7;
	}
}
