/*
 * Shows a loading label whose text gains one, two, then three trailing dots and then resets,
 * stepping every 0.4 seconds of frame time. awakeInit must run to set the static inst, and on and
 * off keep isON matching the object's active state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllLoadingScreen : MonoBehaviour
{
	public static AllLoadingScreen inst;
	public Text loadText;
	public bool isON = false;
	string loadStr = string.Empty;
	public void awakeInit()
	{
		inst = this;
	}
	void Start()
	{
		loadStr = L.g("読込中です");
		loadText.text = loadStr;
	}
	public void on()
	{
		this.gameObject.SetActive(true);
		this.isON = true;
	}
	public void off()
	{
		this.gameObject.SetActive(false);
		this.isON = false;
	}
	
	float t = 0;
	int m = 0;
	void Update()
	{
		t += Time.deltaTime;
		
		if (t > 0.4f)
		{
			t = 0;
			
			if (m == 0)
			{
				loadText.text = loadStr + ".";
				m = 1;
			}
			else if (m == 1)
			{
				loadText.text = loadStr + "..";
				m = 2;
			}
			else if (m == 2)
			{
				loadText.text = loadStr + "...";
				m = 3;
			}
			else if (m == 3)
			{
				loadText.text = loadStr;
				// Restarting the timer at 0.1 shortens the dotless step to about 0.3 seconds.
				t = 0.1f;
				m = 0;
			}
		}
	}
}
