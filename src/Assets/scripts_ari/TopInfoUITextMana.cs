/*
 * Writes the top bar's numbers into its texts, with the coin formatted by L.Tani, and keeps the
 * best floor and huin count that are on screen so callers can read them back.
 */
using TMPro;
using UnityEngine;

// 上のバーの数字
public class TopInfoUITextMana : MonoBehaviour
{
	public TextMeshProUGUI coinText;
	public TextMeshProUGUI heroText;
	public TextMeshProUGUI soldierText;
	public TextMeshProUGUI bestFloorText;
	public TextMeshProUGUI huinText;

	/// <summary>
	/// These are the last values written, which can differ from the game's current ones until the
	/// next Set call.
	/// </summary>
	private int visibleBestFloor;
	private int visibleHuinTimes;

	public void SetCoin(BigDoubleGALBETIA coin)
	{
		coinText.text = L.Tani(coin);
	}

	//---場にいる勇者 / 同時に出せる勇者
	public void SetHeroTimes(int times, int syoukan)
	{
		heroText.text = times + "/" + syoukan;
	}

	public void SetSoldierTimes(int times)
	{
		soldierText.text = times + string.Empty;
	}

	public void SetBestFloor(int floor)
	{
		visibleBestFloor = floor;
		bestFloorText.text = floor + string.Empty;
	}

	//---封印した階
	public void SetHuinTimes(int times)
	{
		visibleHuinTimes = times;
		huinText.text = times + string.Empty;
	}

	public int GetVisibleTextBestFloor()
	{
		return visibleBestFloor;
	}

	public int GetVisibleTextHuinTimes()
	{
		return visibleHuinTimes;
	}
}
