using UnityEngine;

public class ScreenTranslationOverRideWall : MonoBehaviour
{
	// TODO(skeleton) issue 5
	public SpriteRenderer sr;
	public void ON(bool t) { }
	public void OFF() { }
	public void StartTitleScene_GameScene(float time) { }
}
