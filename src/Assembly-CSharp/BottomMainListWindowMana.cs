/*
 * Drives the bottom list window's extra buttons. ListWindowOpen shows the item help button only
 * for list 2, and the level-up multiplier button only for lists 0 and below, and then only when
 * LVUPButtonType is not 1. The multiplier button cycles a mode through five steps, and
 * SetLvupbairitu maps each step to lvupbairitu and its label. A static instance set in Awake lets
 * CanvasRefresh reach the window's canvas.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BottomMainListWindowMana : MonoBehaviour
{
	/// <summary>
	/// Stays null until Awake runs; CanvasRefresh checks for this and does nothing if it is null.
	/// </summary>
	private static BottomMainListWindowMana inst;

	public MainGameUI mainGaUI;

	public Canvas closeButtonCanvas;

	public ButtonW itemHatenaBUttonW;

	private int lvupbairituMODE;

	public ButtonW lvupbairituButtonW;

	public int lvupbairitu = 1;

	private void Awake()
	{
		inst = this;
	}

	private void Start()
	{
		SetLvupbairitu();
	}

	public static void CanvasRefresh()
	{
		if (inst != null)
		{
			inst.closeButtonCanvas.sortingOrder = inst.closeButtonCanvas.sortingOrder;
		}
	}

	public void ListWindowOpen(int num)
	{
		if (num == 2)
		{
			itemHatenaBUttonW.gameObject.SetActive(value: true);
		}
		else
		{
			itemHatenaBUttonW.gameObject.SetActive(value: false);
		}
		if (num <= 1)
		{
			if (DataVIroIranai.Inst.LVUPButtonType == 1)
			{
				lvupbairituButtonW.gameObject.SetActive(value: false);
			}
			else
			{
				lvupbairituButtonW.gameObject.SetActive(value: true);
			}
		}
		else
		{
			lvupbairituButtonW.gameObject.SetActive(value: false);
		}
	}

	public void BUTTON_onListSoubiItemHatena()
	{
		mainGaUI.onClickListClose();
		int fontSize = 23 + (int)L.LZ(0f, -2f, 2f, 2f, 0f, -4f, 0f);
		CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(L.g("装備アイテム"), L.g_item("setumei2"), L.gTMP("閉じる"), null);
		commonPopWindow.SetWH(600f, 600f);
		commonPopWindow.SetTextSize(fontSize);
	}

	public void BUTTON_lvupbairitu()
	{
		// Wraps after mode 4: pressing at mode 4 gives mode 0, so the multiplier goes 5000 → 1.
		lvupbairituMODE++;
		if (lvupbairituMODE >= 5)
		{
			lvupbairituMODE = 0;
		}
		SetLvupbairitu();
		AudioMana.ok();
	}

	private void SetLvupbairitu()
	{
		// Modes 0–4 map to 1, 10, 100, 1000 and 5000; any other mode leaves lvupbairitu unchanged.
		if (lvupbairituMODE == 0)
		{
			lvupbairitu = 1;
		}
		else if (lvupbairituMODE == 1)
		{
			lvupbairitu = 10;
		}
		else if (lvupbairituMODE == 2)
		{
			lvupbairitu = 100;
		}
		else if (lvupbairituMODE == 3)
		{
			lvupbairitu = 1000;
		}
		else if (lvupbairituMODE == 4)
		{
			lvupbairitu = 5000;
		}
		// For example, mode 2 shows "x100".
		lvupbairituButtonW.buttonTMP.text = "x" + lvupbairitu;
	}
}
