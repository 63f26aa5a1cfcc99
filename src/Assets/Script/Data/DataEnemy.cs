/*
 * ScriptableObject holding the enemy rows in param, one Param each, in the shape DataTables.Load
 * fills by field name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 敵の見た目（画像の枚数と出る階）
public class DataEnemy : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[Serializable]
	public class Param
	{
		public int ID;
		public int a;
		public int b;
		public string Mode;
		public int Every1;
		public int Every2;
		public int Kotei1;
		public int Kotei2;
	}
}
