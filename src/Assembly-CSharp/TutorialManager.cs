/*
 * Drives the opening tutorial by polling game state every 0.05 s and showing one prompt bubble per
 * stage: a welcome at floor 1, then hero level-up, then a prompt to get the first soldier. Bottom
 * buttons 3 and 4 stay disabled until the top active floor reaches 5. Once that floor is reached
 * and soldier 0 has a level, it reports the end, runs tyutoriaruEndFunc and destroys itself. If
 * resetTimes is nonzero, it ends at once.
 */
using SA.Analytics.Google;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
	public RectTransform objRT;

	public TextMeshProUGUI objText;

	public Vector3 gamePos;

	public Camera gameCamera;

	public RectTransform mainUIRT;

	public MainGame mainC;

	public EnemyFloorManager enemyFloorMana;

	public ScreenGALBETIA screenGALBETIA;

	public int mode = -1;

	/// <summary>
	/// Starts above the 0.05 s interval so func runs on the first frame.
	/// </summary>
	private float time = 10f;

	public void func()
	{
		// num counts the two end conditions: at least 5 active floors, and soldier 0 at level 1 or
		// more; both are needed.
		int num = 0;
		if (DataVIro81Wrapper.resetTimes != 0)
		{
			mainC.mainGameUIC.bottomButton3.interactable = true;
			mainC.mainGameUIC.bottomButton4.interactable = true;
			mainC.mainParaMana.tyutoriaruEndFunc();
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		if (enemyFloorMana.activeFloorMax < 5)
		{
			mainC.mainGameUIC.bottomButton3.interactable = false;
			mainC.mainGameUIC.bottomButton4.interactable = false;
		}
		else
		{
			mainC.mainGameUIC.bottomButton4.interactable = true;
			mainC.mainGameUIC.bottomButton3.interactable = true;
			num++;
		}
		if (enemyFloorMana.activeFloorMax == 1)
		{
			// mode tracks the prompt on show, so text and size are set only when the stage
			// changes; -1 means no prompt has been shown yet.
			if (mode != 1)
			{
				mode = 1;
				string text = L.gTMP("[0]へようこそ！");
				text = text.Replace("[0]", " " + L.gTMP("勇者の塔") + " ");
				objText.text = text;
				objRT.sizeDelta = new Vector2(380f, 170f);
				Manager.Client.SendEventHit("Tutorial", "Start", string.Empty, -1, forceAsync: false);
			}
			// The welcome bubble follows world point (135, 130) every tick, unlike the later
			// prompts, which are placed only once.
			objRT.position = gameCamera.WorldToScreenPoint(new Vector3(135f, 130f, 0f));
		}
		else if (mainC.parameMane.GetHeroLVStat().lv == 1)
		{
			if (mode != 2)
			{
				mode = 2;
				objText.text = L.gTMP("勇者をレベルアップしよう！");
				objRT.sizeDelta = new Vector2(340f, 90f);
				Vector3 localScale = mainUIRT.localScale;
				objRT.position = new Vector3(screenGALBETIA.marginW + 240f, 110f + MainGameUI.DownMenuZureY, 0f) * localScale.x;
			}
		}
		else if (mainC.parameMane.GetMyLVStat(0).lv == 0 && mainC.mainParaMana.coinIsUP(15.0))
		{
			if (mode != 3)
			{
				mode = 3;
				objText.text = L.gTMP("兵士を獲得しよう！");
				objRT.sizeDelta = new Vector2(310f, 90f);
				Vector3 localScale2 = mainUIRT.localScale;
				objRT.position = new Vector3(screenGALBETIA.marginW + 400f, 110f + MainGameUI.DownMenuZureY, 0f) * localScale2.x;
			}
		}
		else if (mainC.parameMane.GetMyLVStat(0).lv >= 1)
		{
			// x = -9999 moves the bubble off screen rather than hiding it.
			objRT.position = new Vector3(-9999f, 110f, 0f);
			num++;
		}
		else
		{
			objRT.position = new Vector3(-9999f, 110f, 0f);
		}
		if (num == 2)
		{
			// The End event is sent only if some prompt was shown.
			if (mode != -1)
			{
				Manager.Client.SendEventHit("Tutorial", "End", string.Empty, -1, forceAsync: false);
			}
			mainC.mainGameUIC.bottomButton3.interactable = true;
			mainC.mainGameUIC.bottomButton4.interactable = true;
			mainC.mainParaMana.tyutoriaruEndFunc();
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
		time += Time.deltaTime;
		if (time > 0.05f)
		{
			func();
			time = 0f;
		}
	}
}
