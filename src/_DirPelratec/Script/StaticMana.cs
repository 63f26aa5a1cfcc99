/*
 * Holds a static reference to one instance and its three manager fields.
 */
using UnityEngine;

public class StaticMana : UnityEngine.MonoBehaviour
{
	[Memo("ここにあるStaticはAwakeやStartを実行しているか保証しない", 1f, MemoColor.Default)]
	public static StaticMana inst;
	public MainParameMana mainParaMana;
	public Save2Mana save2Mana;
	public KakeraParameMane kakeraParameMane;

	/// <summary>
	/// inst stays null until this runs, and each later call replaces it.
	/// </summary>
	public void InitInst()
	{
		StaticMana.inst = this;
	}
}
