using UnityEngine;

public class TimeRankingWindow_select : MonoBehaviour
{
	// TODO(skeleton) issue 10
	public void Open() { }
	public void visiUPD() { }
}
