using UnityEngine;

public class TimeRankingWindow_housyu : MonoBehaviour
{
	// TODO(skeleton) issue 10
	public void openWindow() { }
	public void rankUpdate_fast(int floor) { }
	public void rankUpdate_fromNet(int floor, int zyuni) { }
	public void visiUPD() { }
}
