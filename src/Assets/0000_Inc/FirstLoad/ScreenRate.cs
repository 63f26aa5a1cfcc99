/*
 * Stores world units per horizontal screen pixel in a static, computed once from the game camera;
 * a view 10 units wide on 1080 px gives about 0.00926.
 */
using UnityEngine;

// 画面1ピクセルあたりのワールド座標の長さ(ドラッグ量の変換用)
public class ScreenRate : MonoBehaviour
{
	public static float screenRate_x;

	public GameCamera gameCameraC;

	public void firstInit2()
	{
		Camera cam = gameCameraC.gameCamera;
		float left = cam.ViewportToWorldPoint(new Vector3(0f, 0f)).x;
		float right = cam.ViewportToWorldPoint(new Vector3(1f, 0f)).x;
		screenRate_x = (right - left) / Screen.width;
	}
}
