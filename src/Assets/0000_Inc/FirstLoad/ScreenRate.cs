using UnityEngine;

public class ScreenRate : MonoBehaviour
{
	// TODO(skeleton) issue 5
	public static float screenRate_x;
	public void firstInit2() { }
}
