using UnityEngine;

public class ZikkouSkillManager : MonoBehaviour
{
	// TODO(skeleton) issue 7
	public void gameStart() { }
	public void gameReset() { }
	public void updateItem() { }
	public void skillDataSyori() { }
	public void kidouziParentTimeSkillKaihuku(double timesa) { }
	public bool isActiveSkill() { return false; }
	public int useSkillTimes() { return 0; }
	public void allSkillKaihuku() { }
}
