/*
 * Soldier base rows; ParameMane uses param.Count as the number of soldiers and passes param[id] to
 * the stat calculation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 兵士の基本値（兵士1種類に1行）
public class DataMy : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[Serializable]
	public class Param
	{
		public double Hp;
		public double Atk;
		public double CoinP1;
		public double CoinP2;
		public float Speed;
		public float AddTime;
	}
}
