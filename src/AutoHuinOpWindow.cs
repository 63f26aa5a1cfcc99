/*
 * Lets the player choose a value on a slider, shows it against the best floor, and stores it in
 * DataVIro81Wrapper.autoHuinNum when the window closes. Open runs a one-time setup that caches the
 * top-info text manager. On every open, numberSet rebuilds the tick labels and loads the saved
 * value into a slider whose range is negated. Update waits until that setup has run, then mirrors
 * the best floor and the count shown in the top info, and turns the warning red when that count
 * passes the resulting floor. Close negates the slider value back and hands it to the floor
 * manager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AutoHuinOpWindow : ExtWindow {
	public MainGame mainC;

	private TopInfoUITextMana topInfoUITextMana;
	public TextMeshProUGUI    bestFloor;
	public TextMeshProUGUI    HuiinFloor;
	public TextMeshProUGUI n1;
	private TextMeshProUGUI[] n;
	public Slider             slider;
	public RectTransform		sliderRT;

	public TextMeshProUGUI    tyuui;
	public TextMeshProUGUI    setumeiText;
	public TextMeshProUGUI    titleText;
	public TextMeshProUGUI    bestFloorLabelText;
	public TextMeshProUGUI    huinLabelText;

	private bool isInit;
	private float redTime;
	private int bestFloorNum;
	private int getHuiinNum;
	private int currentHuiin;

	private float baseY = 38f;

	public override void Open()
	{
		WinActiveTrueAndEscape();
		if (isInit == false)
		{
			isInit = true;

			topInfoUITextMana = mainC.mainGameUIC._TopInfoUIMana.topInfoUITextMana;
			Debug.Log(topInfoUITextMana);

			setumeiText.text = L.g("封印を調整す");
			titleText.text = L.gTMP("モンスター自動封印");
			bestFloorLabelText.text = L.gTMP("最上階");
			huinLabelText.text = L.gTMP("封印");
		}
		numberSet();
	}

	public override void Close()
	{
		// The slider holds the negated stored value, so negating again restores the stored sign;
		// the save is delayed 0.3 s and skipped when the value is unchanged.
		int huiinNum = -getHuiinNum;
		if (DataVIro81Wrapper.autoHuinNum != huiinNum)
		{
			DataVIro81Wrapper.autoHuinNum = huiinNum;
			DataVIro81.inst.DelaySAVE(0.3f);
		}
		mainC.enemyFloorMana.activeFloorMinAutoSet(huiinNum);
		mainC.windowUIMana.autoHuinOptionClose();

		WinActiveFalse();
	}

	public void BUTTON_Close()
	{
		Close();
	}

	private void numberSet()
	{
		// The label array is built once, from n1 plus four clones under the same parent, and
		// reused on later opens.
		if(n == null)
        {
			int nMax = 5;
			n = new TextMeshProUGUI[nMax];
			n[0] = n1;
			for(int i = 1; i < nMax; i++)
            {
				n[i] = Instantiate(n1);
				n[i].transform.SetParent(n1.transform.parent);
				n[i].transform.localScale = Vector3.one;
			}
		}


		SkillParame sp = mainC.parameMane.getSkillParame(12, 0, false);
		// The skill parameters give the range, with i1 as the lower bound and i2 as the upper; the
		// slider runs from -max to -min, so its left end matches the largest stored value.
		int min = (int)sp.i1; 
		int max = (int)sp.i2; 
		int diff = (min - max);
		int cou = max - min + 1;

		slider.minValue = -max;
		slider.maxValue = -min;
		slider.value = -DataVIro81Wrapper.autoHuinNum;

		Vector3 sizeV3 =	sliderRT.sizeDelta;
		int nLen = n.Length;
		// At most five labels are placed; a wider range spreads them evenly with interpolated,
		// truncated values, e.g. min 0 and max 10 give -10, -7, -5, -2, -0.
		if(cou > nLen)
        {
			cou = nLen;
		}
		for (int i = 0; i < cou; i++)
		{
			Vector3 nV3 = n[i].rectTransform.localPosition;
			float sliderWH = sizeV3.x;
			float sa = -sliderWH * 0.5f;
			// ai runs from 0 to 1 across the labels, placing them from -width/2 to +width/2; min 1
			// and max 5 give labels -5 to -1 at quarter-width steps.
			float ai = (float)i / (float)(cou - 1);
			nV3.x = sa + sliderWH * ai;
			nV3.y = baseY;
			n[i].rectTransform.localPosition = nV3;
			n[i].gameObject.SetActive(true);
			float nNum = (max + diff * ai);
			n[i].text = "-" + (int)nNum;
		}
		for (int i = cou; i < nLen; i++)
		{
			n[i].gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		if (mainC.gameStartOn == false)
		{
			return;
		}
		// topInfoUITextMana is assigned only in Open's first run, so Update must not read it
		// before then.
		if (isInit == false)
		{
			return;
		}

		int visibleTextBestFloor;
		int visibleTextHuinTimes;

        visibleTextBestFloor = topInfoUITextMana.GetVisibleTextBestFloor();
        visibleTextHuinTimes = topInfoUITextMana.GetVisibleTextHuinTimes();

		bool textUpd = false;
		if (bestFloorNum != visibleTextBestFloor)
		{
			textUpd = true;
			bestFloorNum = visibleTextBestFloor;
		}
		if (currentHuiin != visibleTextHuinTimes)
		{
			textUpd = true;
			currentHuiin = visibleTextHuinTimes;
		}
		// A slider change sets redTime above 1, so if the warning applies, the red text appears on
		// this frame instead of after a second.
		if (getHuiinNum != (int)slider.value)
		{
			getHuiinNum = (int)slider.value;
			redTime = 1.1f;
			textUpd = true;
		}

		// While the warning holds, redTime stays nonzero and keeps this block running every frame;
		// otherwise it returns to 0 and updates stop until something changes.
		if (textUpd || redTime != 0)
		{
			bestFloor.text = "" + bestFloorNum;
			int totyakuH = bestFloorNum + getHuiinNum;
			// totyakuH is the best floor plus the slider value, e.g. best 50 and slider -3 give
			// 47; a count above it turns the text red once redTime passes 1.
			if (currentHuiin > totyakuH)
			{
				redTime += Time.deltaTime;
				if (redTime > 1)
				{
					tyuui.text = "<color=#ee98aa>" + L.g("一度封印した階は") + "</color>";
                    HuiinFloor.text = "<color=#d05060>" + (bestFloorNum + getHuiinNum) + "</color>";
                }
			}
			else
			{
				tyuui.text = L.g("一度封印した階は");
				HuiinFloor.text = "" + totyakuH;

				redTime = 0;
			}
		}
		else
		{
			redTime = 0;
		}
	}
}
