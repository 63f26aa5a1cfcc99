using UnityEngine;

public class TopFloorLogo : MonoBehaviour
{
	// TODO(skeleton) issue 7
	public void OnMyTopFloor() { }
}
