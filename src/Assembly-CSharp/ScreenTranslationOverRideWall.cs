/*
 * Fades a full-screen sprite in and then out. StartTitleScene_GameScene starts mode 1, in which
 * Update raises alpha over maxTime; mode 2 then lowers it over the same time and hides the object.
 * ON and OFF both stop any fade in progress.
 */
using UnityEngine;

// 画面全体を覆う壁(画面切り替えのフェード用)
public class ScreenTranslationOverRideWall : MonoBehaviour
{
	public SpriteRenderer sr;

	//0:なし 1:覆っていく 2:明けていく
	private int mode;

	private float time;

	private float maxTime;

	//表示する t:すぐに覆う(不透明にする)
	public void ON(bool t)
	{
		mode = 0;
		base.gameObject.SetActive(value: true);
		if (t)
		{
			sr.setColorA(1f);
		}
	}

	public void OFF()
	{
		mode = 0;
		base.gameObject.SetActive(value: false);
	}

	//タイトルからゲーム画面へ　time秒で覆って、同じ時間で明ける
	public void StartTitleScene_GameScene(float time)
	{
		ON(t: false);
		sr.setColorA(0f);
		this.time = 0f;
		maxTime = time;
		mode = 1;
	}

	private void Update()
	{
		if (mode == 0)
		{
			return;
		}
		time += Time.deltaTime;
		float num = time / maxTime;
		if (num > 1f)
		{
			num = 1f;
		}
		if (mode == 1)
		{
			sr.setColorA(num);
			if (num >= 1f)
			{
				// time restarts so that the uncovering phase gets its own full duration.
				time = 0f;
				mode = 2;
			}
		}
		else
		{
			sr.setColorA(1f - num);
			if (num >= 1f)
			{
				OFF();
			}
		}
	}
}
