/*
 * Drives the vertical scrolling camera over the tower. Each frame it turns touches into a drag,
 * keeps gliding with decaying speed after release, and clamps the height between cameraYMin and
 * bestFloor * 128. The height then moves the parallax mountains and sets the sky sprites' colors
 * and the value passed to AudioMana.bgmHeni. A double tap near the top of the view tweens the
 * camera up to the best floor, and topOn blocks manual scrolling until that tween completes. Start
 * restores the height from slot 13, saveAllSaveFunc writes it back, and inst gives other code such
 * as FloorMana access to GetWariaiY.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class GameCamera : MonoBehaviour {

	public static GameCamera inst;
	public BackAnime_Thread backAnime_Thread;

	public Camera gameCamera;

	public CamrraScriptExt camrraScriptExt;


	public Vector3 lt;
	public Vector3 ltd;

	public SpriteRenderer backSoraSR;
	public SpriteRenderer backSora2SR;

	public Transform haikeiYama1;
	public Transform haikeiYama2;
	public Transform haikeiYama3;
	public Transform haikeiMori;

	float haikeiYama1FirstY;
	float haikeiYama2FirstY;
	float haikeiYama3FirstY;
	float haikeiMoriFirstY;

	public MainGameUI mainUIC;
	RectTransform mainUIRT;
	MyManager myManaC;
	MainParameMana mainParaManaC;

	//ゲーム設定用の数値
	public const float cameraYMin = 70f;
	/// <summary>
	/// Height band above cameraYMin over which the dusk sky fades in and the bgmHeni value runs
	/// from 0 to 1, a span of 2500 units.
	/// </summary>
	const float yuugataY1 = 124700f;
	const float yuugataY2 = 127200f;

	/// <summary>
	/// Starts above the 0.7 s interval so the sky and music update on the first frame.
	/// </summary>
	float backSoraTime = 4f;

	bool iosandroidDevice;
	Transform TF;
	/// <summary>
	/// Per-finger drag state for finger IDs 0 to 3: 0 idle, 1 touched down in a valid area, 2 start
	/// point taken, 3 dragging.
	/// </summary>
	int[] tTouchOn = new int[4];
	Vector3[] tMousePos = new Vector3[4];
	Vector3[] tMouseFirstPos = new Vector3[4];
	/// <summary>
	/// Last applied scroll step, reused after release to keep the camera gliding.
	/// </summary>
	float globalDY;
	public GameCamera_ResetAnime resetAnime;

	float time;

	public void saveAllSaveFunc()
	{
		float y = TF.position.y;
		DataVIro81Wrapper.inst.setPto15notSave(13,y);
	}
	void Awake()
	{
		inst = this;
	}

	void Start()
	{
		TF = transform;
		mainUIRT = mainUIC.transform as RectTransform;
		mainParaManaC = mainUIC.mainParaMana;
		myManaC = mainParaManaC.mainC.myMana;

		Vector3 v = TF.position;
		v.y = gameCamera.orthographicSize;
		TF.position = v;

		lt = gameCamera.ViewportToWorldPoint(new Vector3(0f, 1.2f));
		ltd = gameCamera.ViewportToWorldPoint(new Vector3(-0.02f, 1.25f));
		//save
		float nm = (float)DataVIro81Wrapper.inst.getPto15(13);
		// When slot 13 reads -1, the height comes from the ES2 key gameCameraPosY instead, and
		// that key is then deleted.
		if (nm == -1f)
		{//es2消去
			nm = ES2Load.LoadFloat(0f, "gameCameraPosY");
			ES2Load.Delete("gameCameraPosY");
		}
		v.y = nm;
		TF.position = v;

		//haikei
		haikeiYama1FirstY = haikeiYama1.position.y;
		haikeiYama2FirstY = haikeiYama2.position.y;
		haikeiYama3FirstY = haikeiYama3.position.y;
		haikeiMoriFirstY = haikeiMori.position.y;

		iosandroidDevice = true;

		{
			AudioMana.inst.bgmHeni((nm - yuugataY1) / 2500f);
			backAnime_Thread.init();
		}
	}
	// Update is called once per frame
	void Update()
	{
		time += Time.deltaTime;
		//リセットアニメ
		resetAnime.UPD();
		bool moveOn = false;
		float wOn = 0f;
		float wOff = 0f;
		if (MainTuchCheck.inst.IsGameTouch())
		{
			for (int n = 0; n < AppTouchUtil.TouchCount(); n++)
			{
				AppTouch t = AppTouchUtil.GetTouch(n);
				if (t == null) break;
				int fingerID=t.FingerID;
				if (fingerID >= tTouchOn.Length) continue;//無いかあるか
				Vector2 v = t.Vec2;
				if (t.Info == TouchInfo.Began)
				{
					if (cameraInY(v)&& bottomUIKyoukai(v))
					{
						tTouchOn[fingerID] = 1;
						tMouseFirstPos[fingerID] = tMousePos[fingerID] = v;
						onTopDaburuClick(v);
					}
					else
					{
						tTouchOn[fingerID] = 0;
					}
				}
				else if (tTouchOn[fingerID] >= 1)
				{//!0
					if (t.Info == TouchInfo.Ended || t.Info == TouchInfo.Canceled)
					{
						tTouchOn[fingerID] = 0;
					}
					else
					{
						if (tTouchOn[fingerID] == 2)
						{
							//距離hantei
							float moveY = -(v.y - tMouseFirstPos[fingerID].y);//反映
							moveY *= ScreenRate.screenRate_x;
							float mYa = moveY >= 0 ? moveY : -moveY;
							// A finger only starts scrolling after it moves more than 26 scaled
							// units from the point taken in state 2, so taps do not nudge the
							// camera.
							if (mYa > 26f)
							{
								tTouchOn[fingerID] = 3;
							}
						}
						if (tTouchOn[fingerID] >= 3)
						{
							float moveY = -(v.y - tMousePos[fingerID].y);//反映
							moveY *= ScreenRate.screenRate_x;
							// With several fingers, the largest upward and largest downward steps
							// are kept and summed, so opposite drags cancel out.
							if (moveY > wOn)
							{
								wOn = moveY;
							}
							if (moveY < wOff)
							{
								wOff = moveY;
							}
							moveOn = true;
						}
						if (tTouchOn[fingerID] == 1)
						{
							tMouseFirstPos[fingerID] = v;
							tTouchOn[fingerID] = 2;
						}
						// A single held finger sets moveOn even below the threshold; the step is
						// then 0, which sets globalDY to 0 and stops any glide.
						if (AppTouchUtil.TouchCount() == 1)
						{
							moveOn = true;
						}
						tMousePos[fingerID] = v;
					}
				}
			}
		}
		float moveY2 = -(wOn + wOff);
		if (!topOn)
		{
			if (moveOn)
			{
				Vector3 v = TF.position;
				v.y -= moveY2;
				TF.position = v;
				globalDY = moveY2;
			}
			else
			{
				Vector3 v = TF.position;
				v.y -= globalDY;
				TF.position = v;
				// The glide loses 4 * deltaTime of its speed each frame, about 6.7% per frame at
				// 60 fps.
				globalDY -= globalDY * 4f * Time.deltaTime;
			}
		}

		float lastDY = DataVIro81Wrapper.bestFloor * 128;
		// This clamp also runs during the jump tween, whose target is the same bestFloor * 128
		// height.
		if (TF.position.y < cameraYMin)
		{
			Vector3 v = TF.position;
			v.y = cameraYMin;
			TF.position = v;
		}
		else if (TF.position.y > lastDY)
		{
			Vector3 v = TF.position;
			v.y = lastDY;
			TF.position = v;
		}

		Vector3 ccVec = TF.position;
		backSoraSR.transform.setPosXY(ccVec);
		backSora2SR.transform.setPosXY(ccVec);

		{
			float yy = TF.position.y - cameraYMin;
			// Parallax only updates in the first 900 units, and more distant layers move less: at
			// 500 units the first mountain rises 190 and the forest 45.
			if (yy < 900f)
			{
				Vector3 v = haikeiYama1.position;
				v.y = haikeiYama1FirstY + yy * 0.38f;
				haikeiYama1.position = v;
				Vector3 v2 = haikeiYama2.position;
				v2.y = haikeiYama2FirstY + yy * 0.30f;
				haikeiYama2.position = v2;
				Vector3 v3 = haikeiYama3.position;
				v3.y = haikeiYama3FirstY + yy * 0.24f;
				haikeiYama3.position = v3;
				Vector3 v4 = haikeiMori.position;
				v4.y = haikeiMoriFirstY + yy * 0.09f;
				haikeiMori.position = v4;
			}

			backSoraTime += Time.deltaTime;
			// Outside the dusk band the sky refresh runs only every 0.7 s; inside the band it runs
			// every frame so the fade stays smooth.
			if (backSoraTime > 0.7f || (yy >= yuugataY1&& yy <= yuugataY2))
			{
				backSoraTime = 0f;
				float kk = yy - yuugataY1;
				AudioMana.inst.bgmHeni(kk / 2500f);
				if (kk > 0f)
				{
					// Dusk alpha reaches 1 after 2500 units and the tint is capped at 0.1. At 1250
					// units past yuugataY1 the alpha is 0.5, red and green are 0.9875 and blue is
					// 0.99375.
					float kk2 = kk / 2500f;
					if(kk2 >1f)
					{
						kk2 = 1f;
					}
					float kk3 = kk / 100000f;
					if(kk3 > 0.1f)
					{
						kk3 = 0.1f;
					}
					Color c = backSora2SR.color;
					c.r = 1f - kk3;
					c.g = 1f - kk3;
					c.b = 1f - kk3 * 0.5f;
					c.a = kk2;
					backSora2SR.color = c;
					if (!backSora2SR.gameObject.activeInHierarchy)
					{
						backSora2SR.gameObject.SetActive(true);
					}
				}
				else
				{
					if (backSora2SR.gameObject.activeInHierarchy)
					{
						backSora2SR.gameObject.SetActive(false);
					}
				}
				if (yy > yuugataY2)
				{
					if (backSoraSR.gameObject.activeInHierarchy)
					{
						backSoraSR.gameObject.SetActive(false);
					}
				}
				else
				{
					if (!backSoraSR.gameObject.activeInHierarchy)
					{
						backSoraSR.gameObject.SetActive(true);
					}
					// Day sky brightness falls with height, is scaled by 1.4 and is floored at
					// 0.25: at 50000 units red is 0.7 and green is 0.85.
					float akarusa = 1f - yy / 100000f;
					Color c = backSoraSR.color;
					akarusa *= 1.4f;
					if (akarusa < 0.25f) akarusa = 0.25f;
					c.r = akarusa;
					c.g = akarusa * 0.5f + 0.5f;
					backSoraSR.color = c;
				}
			}
		}
	}
	
	public float GetWariaiY()
	{
		float lastDY = DataVIro81Wrapper.bestFloor * 128;
		// Returns 0 at cameraYMin and 1 at the best floor's height: with bestFloor 100, a y of
		// 6435 gives 6365 / 12730 = 0.5.
		return (TF.position.y - cameraYMin) / (lastDY - cameraYMin);
	}
	Vector3 daburuKurikku1;
	Vector3 daburuKurikku2;

	void onTopDaburuClick(Vector3 t)
	{
		if (DataVIro81Wrapper.bestFloor < 4) return;//低層hantei
		if (topOn) return;
		// The previous tap is kept with its time in z. Two taps count as a double tap when their
		// squared distance is under 800 (about 28 units) and they are less than 0.35 s apart.
		daburuKurikku2 = daburuKurikku1;
		t.z = time;
		daburuKurikku1 = t;
		float sa = daburuKurikku2.x - daburuKurikku1.x;
		float sa2 = daburuKurikku2.y - daburuKurikku1.y;
		float sa3 = sa * sa + sa2 * sa2;
		if (sa3 < 800f)
		{
			float timeSa = daburuKurikku1.z - daburuKurikku2.z;
			if (timeSa < 0.35f)
			{
				float bottomY;

				{
					Vector3 ib = Vector3.one;
					Vector3 wib = gameCamera.ViewportToWorldPoint(ib);
					bottomY = wib.y;
				}

				// The jump line and the tap are both measured from the world y of viewport point
				// (1,1), and only a tap above the line starts the jump.
				float topLineDY = TopInfoUIMana.inst.GetTopJumpLine(gameCamera) - bottomY;
				Vector3 touchPos = daburuKurikku1;
				touchPos.z = 1f;
				touchPos = gameCamera.ScreenToWorldPoint(touchPos);

				float touchDY = touchPos.y - bottomY;
				if (topLineDY < touchDY)
				{
					globalDY = 0f;
					topOn = true;
					float lastDY = DataVIro81Wrapper.bestFloor * 128;
					float floor = GetWariaiY() * DataVIro81Wrapper.bestFloor;
					// Tween time grows with the floors left to climb, scaled by a factor clamped
					// to 0.3..1: 100 floors gives 100 * 0.035 * 0.9 = 3.15 s, and 500 floors gives
					// 8.75 s.
					float aa = DataVIro81Wrapper.bestFloor - floor;
					float kawarihiritu = 1f - aa / 1000f;
					if (kawarihiritu > 1f)
					{
						kawarihiritu = 1f;
					}
					else if (kawarihiritu < 0.300f)
					{
						kawarihiritu = 0.300f;
					}
					float doT = aa * 0.035f * kawarihiritu;
					TF.DOMoveY(lastDY, doT).SetEase(Ease.OutSine).OnComplete(delegate
					{
						globalDY = 0f;
						topOn = false;
					});
				}
			}
		}
	}
	bool topOn;
	/// <summary>
	/// A touch is rejected below a line near the view bottom. Between that line and a higher one it
	/// is accepted only while mainList is hidden. Both offsets scale with 1260 / UI height, so at a
	/// UI height of 1260 the lines sit 21 and 361 units above the bottom.
	/// </summary>
	bool bottomUIKyoukai(Vector3 mPos)
	{
		mPos.z = 1f;
		mPos = gameCamera.ScreenToWorldPoint(mPos);
		float ijl = 1260f;
		float ykx;
		{
			Vector2 vv = mainUIRT.sizeDelta;
			ykx = ijl / vv.y;
		}
		float by = gameCamera.ViewportToWorldPoint(Vector3.zero).y;
		{
			float cs = 21f * (ykx * 3.524f - 2.524f) + by;
			if (cs > mPos.y)
			{
				return false;
			}
			float aga2 = 361f * (ykx * 1.140f - 0.140f) + by;
			if (aga2 < mPos.y || !mainUIC.mainList.activeInHierarchy)
			{
				return true;
			}
			return false;
		}
	}
	/// <summary>
	/// The screen point goes through world space into viewport space, and touches outside the
	/// camera's vertical 0..1 range are rejected.
	/// </summary>
	bool cameraInY(Vector3 mPos)
	{
		mPos = gameCamera.ScreenToWorldPoint(mPos);
		mPos = gameCamera.WorldToViewportPoint(mPos);
		if (mPos.y < 0f || mPos.y > 1f)
		{
			return false;
		}
		return true;
	}
}
