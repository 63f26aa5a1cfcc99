using UnityEngine;

public class TopInfoUIMana : MonoBehaviour
{
	// TODO(skeleton) issue 8
	public static TopInfoUIMana inst;
	public TopInfoUITextMana topInfoUITextMana;
	public void ChangePosY(float y) { }
	public float GetTopJumpLine(Camera camera) { return 0f; }
}
