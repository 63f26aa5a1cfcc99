/*
 * Singleton for the top bar: Awake records the starting local y so that ChangePosY always offsets
 * from it, and GetTopJumpLine passes jumpLineRT's position to ScreenToWorldPoint at z 1.
 */
using UnityEngine;

// 上のバー（コイン・勇者・兵士・最上階・封印）
public class TopInfoUIMana : MonoBehaviour
{
	public static TopInfoUIMana inst;

	public TopInfoUITextMana topInfoUITextMana;

	// バーの下端：ここより上をダブルタップすると最上階へ飛ぶ
	public RectTransform jumpLineRT;

	private float baseY;

	private void Awake()
	{
		inst = this;
		baseY = transform.localPosition.y;
	}

	//---広告の高さぶん下にずらす
	public void ChangePosY(float y)
	{
		Vector3 v = transform.localPosition;
		v.y = baseY - y;
		transform.localPosition = v;
	}

	//---バーの下端のワールド座標Y
	public float GetTopJumpLine(Camera camera)
	{
		Vector3 v = jumpLineRT.position;
		v.z = 1f;
		return camera.ScreenToWorldPoint(v).y;
	}
}
