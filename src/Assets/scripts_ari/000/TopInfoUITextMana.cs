using UnityEngine;

public class TopInfoUITextMana : MonoBehaviour
{
	// TODO(skeleton) issue 8
	public void SetCoin(BigDoubleGALBETIA coin) { }
	public void SetHeroTimes(int times, int syoukan) { }
	public void SetSoldierTimes(int times) { }
	public void SetBestFloor(int floor) { }
	public void SetHuinTimes(int times) { }
	public int GetVisibleTextBestFloor() { return 0; }
	public int GetVisibleTextHuinTimes() { return 0; }
}
