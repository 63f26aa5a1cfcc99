using UnityEngine;

public class ParameMane : MonoBehaviour
{
	// TODO(skeleton) issue 6
	public DataMy dataMy;
	public KakeraParameMane kakeraParaMana;
	public void firstInit() { }
	public void dataLoad_dataRefactoring() { }
	public void updateItem() { }
	public void gameReset() { }
	public void myLvUpItem25_47Senyou() { }
	public dataMyPrame GetHeroLVStat() { return null; }
	public dataMyPrame GetMyLVStat(int id) { return null; }
	public SkillParame getSkillParame(int id, int plusLv, bool b) { return null; }
	public int omomitukiSumLV() { return 0; }
	public bool heroBikkuriyouKakunin() { return false; }
	public bool soldierBikkuriyouKakunin() { return false; }
}
