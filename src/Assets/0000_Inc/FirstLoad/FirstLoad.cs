/*
 * Drives start-up from the loading screen to the game. Update waits until L.getContry() stops
 * returning -1 and sends the server info request once. It then steps through modes 0, 1 and 5 at
 * 0.25 s intervals, running firstInit and then firstInit2 before entering the tap-to-start mode 6.
 * In mode 6, a full tap or click outside UI starts the fades. After 0.25 s, startGame turns on the
 * game and its cameras and destroys this object and the loading canvas.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class FirstLoad : MonoBehaviour
{
	private void Awake()
	{
		this.game.SetActive(false);
		this.loadCanmpas.SetActive(true);
		this.StartLoadImage.SetActive(true);
		// The sixth child of the loading canvas starts hidden.
		this.loadCanmpas.transform.GetChild(5).gameObject.SetActive(false);
	}

	private void Start()
	{
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.Portrait;
		this.loadCamera.enabled = true;
		this.gameCameraC.gameCamera.enabled = false;
	}

	private void firstInit()
	{
		this.enemyFloorMane.firstInit();
		this.parameMane.firstInit();
		this.mainParaMana.firstInit();
	}

	private void firstInit2()
	{
		this.enemyFloorMane.firstInit2();
		this.effect.firstInit2();
		this.screenRate.firstInit2();
		this.firstInit2Init = true;
	}

	private void Update()
	{
		if (L.getContry() == -1)
		{
			return;
		}
		// Value 0 sends the request and moves straight to 2, so initialisation starts next frame;
		// any value other than 2 halts Update.
		if (this.infoLoaded == 0)
		{
			this.sarverInfo.Send();
			this.infoLoaded = 2;
			return;
		}
		if (this.infoLoaded == 1)
		{
			return;
		}
		if (this.infoLoaded != 2)
		{
			return;
		}
		this.time += Time.deltaTime;
		if (this.mode == 0)
		{
			if (this.time >= 0.25f)
			{
				// firstInit must run before firstInit2. Each step waits 0.25 s after the previous
				// one, so the tap state comes about 0.75 s after the request.
				this.firstInit();
				this.time = 0f;
				this.mode = 1;
				return;
			}
		}
		else if (this.mode == 1)
		{
			if (this.time >= 0.25f)
			{
				this.firstInit2();
				this.time = 0f;
				this.mode = 5;
				return;
			}
		}
		else if (this.mode == 5)
		{
			if (this.time >= 0.25f)
			{
				this.startOkScreenOn();
				return;
			}
		}
		else if (this.mode == 6)
		{
			this._AndroidEscapeFunc.UPD();
			// Taps are ignored while cloud time loads, the back wall or title popup is active, or
			// item handover init is unfinished.
			if (this.cloudSaveLoadMana != null && this.cloudSaveLoadMana.isGetTimeLoading)
			{
				return;
			}
			if (this.fisrtStartSceenCamera.backWallObj.activeInHierarchy)
			{
				return;
			}
			if (this.fisrtStartSceenCamera.titlePopWindow.gameObject.activeInHierarchy)
			{
				return;
			}
			if (!this.saveDataVIroMana.itemHikitugiInit)
			{
				return;
			}
			// mouseDownnum tracks a tap: 0 idle, 1 pressed, 2 pressed then released. A press or
			// release over UI resets it to 0, as does a release without a press, so only a full
			// tap outside UI reaches 2.
			if (Input.touchCount > 0)
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(touch.fingerId))
					{
						this.mouseDownnum = 0;
					}
					else
					{
						if (touch.phase == TouchPhase.Began)
						{
							if (this.mouseDownnum == 0)
							{
								this.mouseDownnum = 1;
							}
						}
						else if (touch.phase == TouchPhase.Ended)
						{
							if (this.mouseDownnum == 1)
							{
								this.mouseDownnum = 2;
							}
							else
							{
								this.mouseDownnum = 0;
							}
						}
					}
				}
			}
			// Mouse buttons are read only when there are no touches, so one press is not counted
			// twice.
			if (Input.touchCount == 0)
			{
				if (Input.GetMouseButtonDown(0))
				{
					if (this.mouseDownnum == 0)
					{
						this.mouseDownnum = 1;
					}
					if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
					{
						this.mouseDownnum = 0;
					}
				}
				else if (Input.GetMouseButtonUp(0))
				{
					if (this.mouseDownnum == 1)
					{
						this.mouseDownnum = 2;
					}
					else
					{
						this.mouseDownnum = 0;
					}
					if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
					{
						this.mouseDownnum = 0;
					}
				}
			}
			// Mode 7 blocks further taps during the fades. The delayed call ignores time scale, so
			// startGame fires after 0.25 s of real time.
			if (this.mouseDownnum == 2)
			{
				this.mode = 7;
				this.fisrtStartSceenCamera.opAS.DOFade(0f, 0.2f);
				this.fisrtStartSceenCamera.loadCanvasGroup.DOFade(0f, 0.15f);
				this.fisrtStartSceenCamera.screenOverRideWall.StartTitleScene_GameScene(0.25f);
				DOVirtual.DelayedCall(0.25f, new TweenCallback(this.startGame), true);
				this.mouseDownnum = 0;
				return;
			}
		}
		else if (this.mode == 8 && this.time >= 1.5f)
		{
			this.time = 0f;
			this.mode = 9;
		}
	}

	public void startOkScreenOn()
	{
		this.mode = 6;
	}

	public void startGame()
	{
		this.game.SetActive(true);
		this.time = 0f;
		this.loadCamera.enabled = false;
		// Destroy takes effect at the end of the frame, so the rest of this method still runs.
		UnityEngine.Object.Destroy(base.gameObject);
		UnityEngine.Object.Destroy(this.loadCanmpas);
		this.ads.SetActive(false);
		this.mode = 8;
		this.gameCameraC.enabled = true;
		this.fisrtStartSceenCamera.bgm1.enabled = true;
		this.fisrtStartSceenCamera.bgm2.enabled = true;
		this.gameCameraC.gameCamera.enabled = true;
		// An interstitial ad is loaded only when ads have not been removed.
		if (!AdUtils.getIsRemoveAd())
		{
			AdUtils.loadInterstitialAdBetweenScreens(base.gameObject.name);
		}
	}

	[Memo("START後のアニメーション含む", 1f, MemoColor.Default)]
	public GameObject game;

	public Effect effect;

	public MyManager myMane;

	public ParameMane parameMane;

	public MainParameMana mainParaMana;

	public EnemyFloorManager enemyFloorMane;

	public ScreenRate screenRate;

	public GameCamera gameCameraC;

	public Camera loadCamera;

	public GameObject ads;

	public SarberInfo sarverInfo;

	public GameObject loadCanmpas;

	public GameObject StartLoadImage;

	public FisrtStartSceenCamera fisrtStartSceenCamera;

	public CloudSaveLoadMana cloudSaveLoadMana;

	public SaveDataVIroMana saveDataVIroMana;

	public AndroidEscapeFunc _AndroidEscapeFunc;

	public bool firstInit2Init;

	private int infoLoaded;

	public int mode;

	private float time;

	private int mouseDownnum;

	public MainGame mainC;
}
