/*
 * Per-floor number table stored as a param list of Param rows, the shape that DataTables.Load
 * fills from JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// フロアごとの敵の数・HP・攻撃・コイン（表計算から作ったデータ）
public class DataFloor : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[Serializable]
	public class Param
	{
		public int EnemyTimes;
		public double BaseHP;
		public double BaseATK;
		public double BaseCoin;
		public double BaseHpSc;
		public double BaseAtkSc;
	}
}
