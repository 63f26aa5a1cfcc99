using UnityEngine;

public class GoldItemGetWindow : MonoBehaviour
{
	// TODO(skeleton) issue 8
	public void setStart(int floor, int boxLV) { }
}
