/*
 * Sets whether the top-left icons show and handles their taps. The ONOFFCheck methods work out
 * visibility from game state: red while ItemFuncExtends reports unopened items, gold LV1 while
 * getGoldItemBestSumFloor is above notUserGetGoldItemBestFloor, and gold LV2 while boxGoldLV2Stack
 * has entries. The other icons are switched on or off directly. Each button handler returns early
 * unless MainTuchCheck allows a menu touch, and then hands off to mainC's windows or managers.
 */
using UnityEngine;

// 左上のアイコン（赤・金・緑の宝箱、放置ボーナス、時間制限バトル）
public class LeftTopButtonUIMana : MonoBehaviour
{
	public MainGame mainC;

	public GameObject boxRedObj;
	public GameObject boxGoldLV1Obj;
	public GameObject boxGoldLV2Obj;
	public GameObject boxGreenObj;
	public GameObject houtiKidouBonusObj;
	public GameObject timeLimitRankingObj;

	//---赤い宝箱：まだ開けていないアイテムがあるとき
	public void BoxRed_ONOFFCheck()
	{
		boxRedObj.SetActive(ItemFuncExtends.inst.getNotGetItemTimes() > 0);
	}

	//---金の宝箱LV1：ボスを倒して手に入れた階の宝箱をまだ開けていないとき
	public void BoxGoldLV1_ONOFFCheck()
	{
		boxGoldLV1Obj.SetActive(DataVIro81Wrapper.getGoldItemBestSumFloor > DataVIro81Wrapper.notUserGetGoldItemBestFloor);
	}

	//---金の宝箱LV2：ログインボーナスなどでたまった分があるとき
	public void BoxGoldLV2_ONOFFCheck()
	{
		boxGoldLV2Obj.SetActive(DataVIro73.inst.boxGoldLV2Stack.Count > 0);
	}

	//---開けた金の宝箱LV2を取り除く
	public void BoxGlodLV2Close_FromWindowUIMana()
	{
		if (DataVIro73.inst.boxGoldLV2Stack.Count > 0)
		{
			// Removes the oldest entry, the same index 0 that BUTTON_BoxGoldLV2 opened, and saves
			// it at once.
			DataVIro73.inst.boxGoldLV2Stack.RemoveAt(0);
			DataVIro73.inst.SAVEFAST_boxGoldLV2Stack();
		}
	}

	public void BoxGreen_ON()
	{
		boxGreenObj.SetActive(true);
	}

	public void HoutiKidouBonus_ON()
	{
		houtiKidouBonusObj.SetActive(true);
	}

	public void HoutiKidouBonus_OFF()
	{
		houtiKidouBonusObj.SetActive(false);
	}

	public void TimeLimitRanking_ON()
	{
		timeLimitRankingObj.SetActive(true);
	}

	//---以下、アイコンを押したとき
	public void BUTTON_BoxRed()
	{
		if (!MainTuchCheck.inst.IsMenuTouch())
		{
			return;
		}
		AudioMana.ok();
		MainGameUI.CloseBotMainListWindow();
		mainC.mainParaMana.getOnGetItem();
		BoxRed_ONOFFCheck();
	}

	public void BUTTON_BoxGoldLV1()
	{
		if (!MainTuchCheck.inst.IsMenuTouch())
		{
			return;
		}
		AudioMana.ok();
		mainC.windowUIMana.onGoldTakarabakoWindow(DataVIro81Wrapper.getGoldItemBestSumFloor, 1);
	}

	/// <summary>
	/// Example: a stack entry of 23457 opens the level-2 window for floor 23 (23457 / 1000 by
	/// integer division); the entry stays until BoxGlodLV2Close_FromWindowUIMana is called.
	/// </summary>
	public void BUTTON_BoxGoldLV2()
	{
		if (!MainTuchCheck.inst.IsMenuTouch())
		{
			return;
		}
		AudioMana.ok();
		//---スタックには 階*1000+乱数 が入っている
		mainC.windowUIMana.onGoldTakarabakoWindow(DataVIro73.inst.boxGoldLV2Stack[0] / 1000, 2);
	}

	public void BUTTON_BoxGreen()
	{
		if (!MainTuchCheck.inst.IsMenuTouch())
		{
			return;
		}
		AudioMana.ok();
		boxGreenObj.SetActive(false);
		mainC.mainParaMana.loginBonusMana.LoguinBonusOpenCheckStart();
	}

	public void BUTTON_HoutiKidouBonus()
	{
		if (!MainTuchCheck.inst.IsMenuTouch())
		{
			return;
		}
		AudioMana.ok();
		HoutiKidouBonus_OFF();
		mainC.KidouBounsFromButton();
	}

	public void BUTTON_TimeLimitRanking()
	{
		if (!MainTuchCheck.inst.IsMenuTouch())
		{
			return;
		}
		// Unlike the other icons, this one plays no sound and leaves its icon showing.
		mainC.mainParaMana.timeRankingMana.BUTTON_housyuWindow();
	}
}
