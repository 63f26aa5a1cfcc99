/*
 * Runs the title screen: it fades in the opening overlay, pulses the START text, sways the fog and
 * drifts a set of clouds with parallax against this object's vertical position. Awake starts the
 * opening audio and hides the prompt UI. Start sizes the sky sprite, measures the fog anchor and
 * scatters the clouds. Update runs all per-frame animation until firstLoad.mode reaches 7. The
 * language buttons open the language window and relabel the texts after a change, which is then
 * saved.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FisrtStartSceenCamera : MonoBehaviour
{
	[Memo("初期画面全般-アニメーション-言語変更-バックアップ", 1f, MemoColor.Default)]
	public FirstLoad firstLoad;

	/// <summary>
	/// World point at the left edge and vertical middle of the view, measured in Start while the
	/// camera is raised; all four fog objects are placed here every frame.
	/// </summary>
	private Vector3 topLeftV;

	public SpriteRenderer backSoraSR;

	public GameObject fog;

	public GameObject fog2;

	public GameObject fog3;

	public GameObject fog4;

	public Transform[] kumo;

	private SpriteRenderer[] kumoSR;

	public Sprite[] kumoSP;

	/// <summary>
	/// Together with kumoFirxtX and kumoMaxX, gives each cloud's sway: x = kumoFirxtX +
	/// sin(kumoXtime) * kumoMaxX.
	/// </summary>
	private float[] kumoXtime;

	private float[] kumoFirxtX;

	private float[] kumoMaxX;

	private float startAnimeTime;

	public ScreenTranslationOverRideWall screenOverRideWall;

	public Image startLoadImage;

	public TextMeshProUGUI startText;

	private float startTextATimes;

	private float backSoraTime = 4f;

	private const float cameraYMin = 70f;

	/// <summary>
	/// The last offKumoTimes clouds start hidden, and Update re-enables them one at a time;
	/// offKumoTimesOnTimes counts how many have been re-enabled so far.
	/// </summary>
	private int offKumoTimes = 9;

	private int offKumoTimesOnTimes;

	public AudioSource opAS;

	public AudioSource bgm1;

	public AudioSource bgm2;

	public TitlePopWindow titlePopWindow;

	public CanvasGroup loadCanvasGroup;

	/// <summary>
	/// The two most recent sprite indexes from getKumoSPNum; both start at 0, so the first pick
	/// never returns 0.
	/// </summary>
	private int parentKumoNum;

	private int parentKumoNum2;

	public Camera gameCamera;

	private float fogTimeX;

	private float fogTimeY;

	/// <summary>
	/// Vertical position of this transform in the previous Update; its difference from the current
	/// position drives the cloud parallax.
	/// </summary>
	private float tempY;

	private bool startAnimeEnd;

	private float time;

	public Image imageA;

	public Image imageB;

	private Image currentImageAB;

	public Image backUpButtonImage;

	public TextMeshProUGUI backUpButtonText;

	public Image langeChButtonImage;

	public TextMeshProUGUI langeChButtonText;

	public GameObject backWallObj;

	public GameObject langSelectButton;

	public TitleLangeChWindow titleLangeChWindow;

	public L lClass;

	private void Start()
	{
		startText.text = L.gTMP("START");
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			langSelectButton.SetActive(false);
		}
		langeChButtonText.text = L.gTMP("言語選択");
		backUpButtonText.text = L.gTMP("バックアップ");
		// Moving an orthographic camera up by orthographicSize puts the bottom of the view at y =
		// 0 while the viewport points are measured; the camera returns to y = 0 afterwards.
		Vector3 position = gameCamera.transform.position;
		position.y = gameCamera.orthographicSize;
		gameCamera.transform.position = position;
		topLeftV = gameCamera.ViewportToWorldPoint(new Vector3(0f, 0.5f));
		Vector3 temp = gameCamera.ViewportToWorldPoint(new Vector3(1f, 0.5f));
		backSoraSR.transform.position = gameCamera.ViewportToWorldPoint(new Vector3(0.5f, 0f));
		float x = backSoraSR.sprite.bounds.max.x;
		float y = backSoraSR.sprite.bounds.max.y;
		// Scales the sky so the corner at the sprite's bounds.max lands on the right-middle world
		// point measured above.
		float scaleX = temp.x / x;
		float scaleY = temp.y / y;
		backSoraSR.gameObject.transform.setLocalScale(scaleX, scaleY);
		position.y = 0f;
		gameCamera.transform.position = position;
		Vector3 localScale = fog.transform.localScale;
		fog.transform.localScale = localScale;
		tempY = position.y;
		int maxLen = kumo.Length;
		kumoSR = new SpriteRenderer[maxLen];
		for (int i = 0; i < maxLen; i++)
		{
			kumoSR[i] = kumo[i].gameObject.GetComponent<SpriteRenderer>();
		}
		kumoXtime = new float[maxLen];
		kumoFirxtX = new float[maxLen];
		kumoMaxX = new float[maxLen];
		float y2 = base.transform.position.y;
		for (int j = 0; j < maxLen; j++)
		{
			// hugou is a random sign, so each cloud starts 90 to 259 units left or right of x = 0.
			int hugou = ((UnityEngine.Random.Range(0f, 1f) >= 0.5) ? (-1) : 1);
			kumoFirxtX[j] = UnityEngine.Random.Range(90, 260) * hugou;
			kumoXtime[j] = UnityEngine.Random.Range(0f, 100f);
			kumoMaxX[j] = UnityEngine.Random.Range(18f, 36f);
			kumoSR[j].sprite = kumoSP[getKumoSPNum()];
			Color color = kumoSR[j].color;
			// Later clouds can be fainter: cloud 0 gets alpha 0.7 to 0.8, while cloud 10 gets 0.2
			// to 0.7.
			color.a = 1f - UnityEngine.Random.Range(0.2f + j * 0.01f, 0.3f + j * 0.05f);
			kumoSR[j].color = color;
			Vector3 localScale2 = kumo[j].localScale;
			// The shrink grows with the index: cloud 0 gets x scale 1.3 to 1.55, and cloud 10
			// loses a further 0.225 to 0.6.
			localScale2.x = UnityEngine.Random.Range(1.3f, 1.55f) - UnityEngine.Random.Range(j * 0.03f, j * 0.08f) * 0.75f;
			localScale2.y = localScale2.x - UnityEngine.Random.Range(0f, 0.3f);
			kumo[j].localScale = localScale2;
			Vector3 position2 = kumo[j].position;
			position2.x = kumoFirxtX[j] + Mathf.Sin(kumoXtime[j]) * kumoMaxX[j];
			if (UnityEngine.Random.Range(0f, 1f) < 0.5)
			{
				position2.y = y2 + UnityEngine.Random.Range(-100, -400);
			}
			else if (UnityEngine.Random.Range(0f, 1f) < 0.5)
			{
				position2.y = y2 + UnityEngine.Random.Range(-400, 400);
			}
			else
			{
				position2.y = y2 + UnityEngine.Random.Range(300, 400);
			}
			kumo[j].position = position2;
		}
		// Hides the last offKumoTimes clouds, so kumo needs at least that many entries.
		for (int k = 0; k < offKumoTimes; k++)
		{
			kumo[maxLen - 1 - k].gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Returns a random index into kumoSP that differs from the two previous picks, retrying by
	/// recursion, then shifts the two-deep history.
	/// </summary>
	private int getKumoSPNum()
	{
		int num = UnityEngine.Random.Range(0, kumoSP.Length);
		if (parentKumoNum == num)
		{
			num = getKumoSPNum();
		}
		else if (parentKumoNum2 == num)
		{
			num = getKumoSPNum();
		}
		parentKumoNum2 = parentKumoNum;
		parentKumoNum = num;
		return num;
	}

	/// <summary>
	/// Sets the prompt image, buttons and START text to alpha 0 before the first frame, so Update's
	/// fade-in starts from invisible.
	/// </summary>
	private void Awake()
	{
		AudioMana.inst.dataLoad_dataRefactoring();
		opAS.volume = AudioMana.inst.getOPBGMVl();
		opAS.Play();
		Color color = startText.color;
		color.a = 0f;
		startText.color = color;
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			imageA.gameObject.SetActive(value: true);
			currentImageAB = imageA;
		}
		else
		{
			imageB.gameObject.SetActive(value: true);
			currentImageAB = imageB;
		}
		currentImageAB.setColorA(0f);
		backUpButtonImage.setColorA(0f);
		backUpButtonText.setColorA(0f);
		langeChButtonImage.setColorA(0f);
		langeChButtonText.setColorA(0f);
	}

	private void Update()
	{
		// Once firstLoad.mode reaches 7 nothing on this screen animates any more.
		if (firstLoad.mode >= 7)
		{
			return;
		}
		time += Time.deltaTime;
		if (!startAnimeEnd)
		{
			float dt = Time.deltaTime;
			// Capping the step at 0.04 s keeps a slow first frame from skipping most of the fade.
			if (dt > 0.04f)
			{
				dt = 0.04f;
			}
			startAnimeTime += dt;
			// After a 0.15 s hold the overlay fades at 0.8 per second; starting from alpha 1 it
			// reaches 0.05 about 1.19 s later and is switched off.
			if (startAnimeTime > 0.15f)
			{
				Color color = screenOverRideWall.sr.color;
				color.a -= dt * 0.8f;
				screenOverRideWall.sr.color = color;
				Color color2 = startLoadImage.color;
				color2.a -= dt * 1.6f;
				if (color2.a < 0f)
				{
					color2.a = 0f;
				}
				startLoadImage.color = color2;
				if (color.a <= 0.05f)
				{
					screenOverRideWall.OFF();
					startAnimeEnd = true;
				}
			}
		}
		else if (startText != null && !screenOverRideWall.gameObject.activeInHierarchy)
		{
			startTextATimes += Time.deltaTime;
			Color color3 = startText.color;
			// The pulse runs only while the text's red channel is above 0.9.
			if (color3.r > 0.9f)
			{
				float fadeIn = startTextATimes;
				if (fadeIn > 1f)
				{
					fadeIn = 1f;
				}
				// The sine makes alpha swing between 0 and 2, multiplied by a ramp that reaches 1
				// after the first second.
				color3.a = (Mathf.Sin(startTextATimes * 2.6f) + 1f) * fadeIn;
				startText.color = color3;
				Color color4 = currentImageAB.color;
				// The image and buttons only ever rise to the text's alpha, so they stay at the
				// brightest value reached rather than pulsing.
				if (color4.a < color3.a)
				{
					color4.a = color3.a;
					currentImageAB.color = color4;
					backUpButtonImage.setColorA(color3.a);
					backUpButtonText.setColorA(color3.a);
					langeChButtonImage.setColorA(color3.a);
					langeChButtonText.setColorA(color3.a);
				}
			}
		}
		Vector3 position = base.transform.position;
		position.z = 0f;
		Vector3 vector = topLeftV;
		vector.z = 0f;
		Vector3 position2 = fog4.transform.position;
		position2 = vector;
		fog.transform.position = position2;
		fog2.transform.position = position2;
		fog3.transform.position = position2;
		fog4.transform.position = position2;
		Vector3 localScale = fog.transform.localScale;
		fogTimeX += Time.deltaTime * 1.5f * 1.3f;
		fogTimeY += Time.deltaTime * 1f * 1.3f;
		// Oscillates around 1.76 by ±0.2, so each fog axis stays between 1.56 and 1.96.
		localScale.x = 1.8f + Mathf.Cos(fogTimeX * 0.1f) * 0.2f - 0.1f + 0.06f;
		localScale.y = 1.8f + Mathf.Sin(fogTimeY * 0.1f) * 0.2f - 0.1f + 0.06f;
		fog.transform.localScale = localScale;
		Vector3 vector2 = localScale;
		// fog2 uses the mean of fog's two axes minus 0.37, and fog3 and fog4 then blend 0.56 of
		// fog2 with 0.462 of fog.
		vector2.x = localScale.y * 0.5f + localScale.x * 0.5f - 0.44f + 0.07f;
		vector2.y = localScale.x * 0.5f + localScale.y * 0.5f - 0.44f + 0.07f;
		fog2.transform.localScale = vector2;
		Vector3 localScale2 = vector2 * 0.56f + localScale * 0.462f;
		fog3.transform.localScale = localScale2;
		fog4.transform.localScale = localScale2;
		position2 = base.transform.position;
		float height = position2.y - 70f;
		float checkMinY = 183000f;
		float checkMaxY = 186000f;
		backSoraTime += Time.deltaTime;
		// Normally checked every 0.7 s, but every frame while height is between 183000 and 186000.
		if (backSoraTime > 0.7f || (height >= checkMinY && height <= checkMaxY))
		{
			backSoraTime = 0f;
			// onTimes first reaches 1 when floor is 250, that is height 29260: (250 − 90) / 80 − 1
			// = 1.
			float floor = height / 133f + 30f;
			float onTimesF = (floor - 90f) / 80f - 1f;
			int onTimes = (int)onTimesF;
			if (onTimes > offKumoTimesOnTimes && offKumoTimesOnTimes < offKumoTimes)
			{
				// Hidden clouds come back in index order, starting at kumo.Length − offKumoTimes,
				// at most one per check, each placed at y = 0.
				int kumoID = kumo.Length - offKumoTimes + offKumoTimesOnTimes;
				kumo[kumoID].gameObject.SetActive(value: true);
				Vector3 position3 = kumo[kumoID].position;
				position3.y = 0f;
				kumo[kumoID].position = position3;
				offKumoTimesOnTimes++;
			}
		}
		float y = base.transform.position.y;
		int maxLen = kumo.Length;
		for (int i = 0; i < maxLen; i++)
		{
			int iT = i;
			// iT caps the index at 12 for the alpha, scale and parallax formulas below.
			if (iT > 12)
			{
				iT = 12;
			}
			Vector3 position4 = kumo[i].position;
			// A cloud more than 860 units above or below this object is respawned 670 to 829 units
			// above or below it, on a random side, with a new sway, sprite and sometimes alpha and
			// scale.
			if (position4.y < y - 860f || position4.y > y + 860f)
			{
				float hugou = ((!(UnityEngine.Random.Range(0f, 1f) < 0.5)) ? (-1) : 1);
				float hugou2 = ((!(UnityEngine.Random.Range(0f, 1f) < 0.5)) ? (-1) : 1);
				kumoFirxtX[i] = (position4.x = UnityEngine.Random.Range(70, 330) * hugou2);
				kumoXtime[i] = UnityEngine.Random.Range(0f, 100f);
				kumoMaxX[i] = UnityEngine.Random.Range(18f, 36f);
				position4.y = y + UnityEngine.Random.Range(670, 830) * hugou;
				kumoSR[i].sprite = kumoSP[getKumoSPNum()];
				// Only clouds after index 3 can get a new alpha, and then only half the time.
				if (i > 3 && UnityEngine.Random.Range(0f, 1f) < 0.5)
				{
					Color color5 = kumoSR[i].color;
					color5.a = 1f - UnityEngine.Random.Range(0.2f + iT * 0.008f, 0.3f + iT * 0.05f);
					kumoSR[i].color = color5;
				}
				if (UnityEngine.Random.Range(0f, 1f) < 0.5)
				{
					Vector3 localScale4 = kumo[i].localScale;
					float scaleDown = UnityEngine.Random.Range(iT * 0.03f, iT * 0.08f);
					localScale4.x = UnityEngine.Random.Range(1.3f, 1.55f) - scaleDown * 0.75f;
					localScale4.y = localScale4.x - UnityEngine.Random.Range(0f, 0.3f);
					kumo[i].localScale = localScale4;
				}
			}
			position4.x = kumoFirxtX[i] + Mathf.Sin(kumoXtime[i]) * kumoMaxX[i];
			// Clouds near y = 0 get factor 1.5, falling to 1 at y = 2500 and staying there above
			// it.
			float keisu = 1.5f - position4.y / 5000f;
			if (keisu < 1f)
			{
				keisu = 1f;
			}
			float gapY = tempY - y;
			// The extra parallax grows with the index and is capped at 0.3: iT 4 gives 0.16, and
			// iT 7 onward give 0.3.
			float hoseiA = iT * 0.03f + iT * iT * 0.0025f;
			if (hoseiA > 0.3f)
			{
				hoseiA = 0.3f;
			}
			// Moves each cloud by a fraction of this object's vertical movement, so clouds lag
			// behind it, and higher indexes lag less.
			position4.y -= gapY * (0.2f + hoseiA) * keisu;
			kumo[i].position = position4;
			// This runs for hidden clouds too, since the loop covers the whole array.
			kumoXtime[i] += Time.deltaTime * 0.36f;
		}
		// Must run after the loop so that the next frame's gapY measures only one frame of
		// movement.
		tempY = y;
	}

	public void langeChButtonOn()
	{
		// Does nothing while the title pop window is active and enabled.
		if (!titlePopWindow.isActiveAndEnabled)
		{
			backWallObj.SetActive(value: true);
			titleLangeChWindow.Open();
		}
	}

	public void langSelectButtonOn(int n)
	{
		// The button index is shifted by one before it is used as the language number, both in
		// chengLang and in the saved setting.
		int num = n + 1;
		lClass.chengLang(num);
		startText.text = L.gTMP("START");
		langeChButtonText.text = L.gTMP("言語選択");
		backUpButtonText.text = L.gTMP("バックアップ");
		titleLangeChWindow.Close();
		DataVIro13.inst.setLange = num;
		DataVIro13.inst.DelaySAVE();
	}

	/// <summary>
	/// Only hides the backdrop; langSelectButtonOn closes the window itself but leaves backWallObj
	/// active.
	/// </summary>
	public void langWindowCloseButtonOn()
	{
		backWallObj.SetActive(value: false);
	}
}
