using UnityEngine;

public class SelectOneWindow_HousyuKakutokuWindow : MonoBehaviour
{
	// TODO(skeleton) issue 10
	public static SelectOneWindow_HousyuKakutokuWindow inst;
	public void awakeInit() { inst = this; }
	public void openTimeRankingRes(string time, int floor, int zyuni, string league) { }
}
