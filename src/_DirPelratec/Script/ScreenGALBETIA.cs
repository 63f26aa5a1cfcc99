/*
 * Measures how far the ScreenSetting rect's width exceeds 800, halves it into marginW, then
 * destroys that rect object.
 */
using UnityEngine;

public class ScreenGALBETIA : UnityEngine.MonoBehaviour
{
	public RectTransform ScreenSetting;

	public float marginW;

	private float width = 800f;

	private void Start()
	{
		this.ScreenSetting.gameObject.SetActive(true);
		this.marginW = this.ScreenSetting.sizeDelta.x - this.width;
		if (this.marginW < 0f)
		{
			this.marginW = 0f;
		}
		// Halved to give one side's margin: width 1000 becomes (1000 - 800) / 2 = 100, while 700
		// clamps to 0.
		this.marginW /= 2f;
		UnityEngine.Object.Destroy(this.ScreenSetting.gameObject);
	}
}
