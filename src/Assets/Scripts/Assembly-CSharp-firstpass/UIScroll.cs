/*
 * Scrolls a long vertical list by recycling a small pool of cells. Awake clones the template into
 * makeListTimes cells, stacked contentSpaceH apart, and hands the pool to listContentMane. Update
 * turns vertical touch drags that began over the list into movement with inertia and clamps the
 * content position. When a cell leaves one edge, it moves by the pool's height to the other edge
 * and is refilled through listContentMane.itemUpdate. scrollNum is the next data index to load at
 * the bottom. contentListID holds each slot's shown index, and realContentListID holds its index
 * even when hidden. setItemTimes must be called to fill the pool.
 */
using UnityEngine;

public class UIScroll : MonoBehaviour
{
	public MainGame mainGameC;

	public RectTransform maskRT;

	public ExtendsListContentMane listContentMane;

	public GameObject contentView;

	public RectTransform contentViewRT;

	private UIScrollContent[] contentList;

	private int[] contentListID;

	private int[] realContentListID;

	public UIScrollContent content;

	private float contentH;

	private float contentSpaceH;

	private float maskH;

	[HideInInspector]
	public int itemTimes;

	private int makeListTimes;

	public ButtonScriptEnter canvasBSEnter;

	private int scrollNum;

	/// <summary>
	/// Per finger ID (0 to 3): 0 means idle, 1 means pressed over the list, and 2 means dragging.
	/// Finger IDs of 4 and above are ignored.
	/// </summary>
	private int[] tTouchOn = new int[4];

	private Vector2[] tMousePos = new Vector2[4];

	private Vector2[] tMouseFirstPos = new Vector2[4];

	private float tempCSRTLPosY;

	private int seigenTimes;

	private float globalDY;

	/// <summary>
	/// Static, so it is shared by every UIScroll instance. It is set by canvasBSEnter's enter and
	/// exit callbacks and by buttonUp and buttonDown.
	/// </summary>
	private static bool mouseOver;

	private void Awake()
	{
		contentH = contentViewRT.rect.height;
		contentSpaceH = contentH + 20f;
		canvasBSEnter.enter = buttonEnter;
		canvasBSEnter.exit = buttonExit;
		maskH = maskRT.rect.height;
		// Enough cells to cover the mask plus three spare: with a mask of 500, a contentH of 80
		// and a spacing of 100, this gives 5 + 3 = 8.
		makeListTimes = (int)(maskH / contentSpaceH) + 3;
		contentList = new UIScrollContent[makeListTimes];
		contentListID = new int[makeListTimes];
		realContentListID = new int[makeListTimes];
		content.gameObject.SetActive(value: false);
		content.transform.localScale = GALBETIATemp.v3_111;
		Vector3 position = GALBETIATemp.v31;
		position.x = (position.z = 0f);
		for (int i = 0; i < makeListTimes; i++)
		{
			UIScrollContent uIScrollContent = Object.Instantiate(content, contentView.transform);
			position.y = (float)(-i) * contentSpaceH;
			uIScrollContent.transform.localPosition = position;
			contentList[i] = uIScrollContent;
		}
		// The template is destroyed once cloned; only the pool remains.
		Object.Destroy(content.gameObject);
		Vector3 localPosition = contentViewRT.localPosition;
		localPosition.y = -100f;
		contentViewRT.localPosition = localPosition;
		listContentMane.setContentList(contentList);
	}

	/// <summary>
	/// Returns the content and every cell to their starting positions, then reloads indices from 0
	/// with the current itemTimes.
	/// </summary>
	public void reset()
	{
		scrollNum = 0;
		Vector3 localPosition = contentViewRT.localPosition;
		float num = (tempCSRTLPosY = -100f);
		localPosition.y = num;
		contentViewRT.localPosition = localPosition;
		Vector3 position = GALBETIATemp.v31;
		position.z = (position.x = 0f);
		for (int i = 0; i < makeListTimes; i++)
		{
			position.y = (float)(-i) * contentSpaceH;
			contentList[i].transform.localPosition = position;
		}
		setItemTimes(itemTimes);
	}

	/// <summary>
	/// Assigns indices 0 to makeListTimes-1 to the slots in order, leaving scrollNum at
	/// makeListTimes. This also resets the limit to t.
	/// </summary>
	public void setItemTimes(int t)
	{
		itemTimes = t;
		seigenTimes = t;
		scrollNum = 0;
		for (int i = 0; i < makeListTimes; i++)
		{
			contentUpdMax(contentList[i].gameObject, i);
			scrollNum++;
		}
	}

	/// <summary>
	/// Limits the visible range to at most itemTimes without moving anything. Each slot is reshown
	/// or hidden from its stored realContentListID.
	/// </summary>
	public void setSeigenTime(int t)
	{
		seigenTimes = t;
		if (seigenTimes > itemTimes)
		{
			seigenTimes = itemTimes;
		}
		for (int i = 0; i < makeListTimes; i++)
		{
			contentReUpdMax(contentList[i].gameObject, i);
		}
	}

	public int[] getContentListID()
	{
		return contentListID;
	}

	public int getContentIDFromListID(int i)
	{
		return contentListID[i];
	}

	private void Update()
	{
		bool isDrag = false;
		float dyUp = 0f;
		float dyDown = 0f;
		if (MainTuchCheck.inst.IsGameTouch())
		{
			for (int i = 0; i < AppTouchUtil.TouchCount(); i++)
			{
				AppTouch touch = AppTouchUtil.GetTouch(i);
				if (touch == null)
				{
					break;
				}
				int fingerID = touch.FingerID;
				if (fingerID >= tTouchOn.Length)
				{
					continue;
				}
				Vector2 vec = touch.Vec2;
				// A touch counts only if it begins while mouseOver is set and inside
				// bottomUIKyoukai_List. Later touch phases are ignored for fingers that did not
				// start that way.
				if (touch.Info == TouchInfo.Began)
				{
					if (mouseOver && mainGameC.bottomUIKyoukai_List(vec))
					{
						tTouchOn[fingerID] = 1;
						tMouseFirstPos[fingerID] = (tMousePos[fingerID] = vec);
					}
					else
					{
						tTouchOn[fingerID] = 0;
					}
				}
				else if (tTouchOn[fingerID] >= 1)
				{
					if (touch.Info == TouchInfo.Ended || touch.Info == TouchInfo.Canceled)
					{
						tTouchOn[fingerID] = 0;
						continue;
					}
					// A press becomes a drag only after it moves more than 6 units vertically from
					// where it started, so taps do not scroll.
					if (tTouchOn[fingerID] == 1)
					{
						float dy = -(vec.y - tMouseFirstPos[fingerID].y);
						if (((dy >= 0f) ? dy : (0f - dy)) > 6f)
						{
							tTouchOn[fingerID] = 2;
						}
					}
					if (tTouchOn[fingerID] >= 2)
					{
						// Across all fingers, the largest upward and the largest downward
						// per-frame motion are kept, each clamped to contentH, and then summed.
						float dy = -(vec.y - tMousePos[fingerID].y);
						if (dy > dyUp)
						{
							dyUp = dy;
							if (dyUp > contentH)
							{
								dyUp = contentH;
							}
						}
						if (dy < dyDown)
						{
							dyDown = dy;
							if (dyDown < 0f - contentH)
							{
								dyDown = 0f - contentH;
							}
						}
						isDrag = true;
					}
					tMousePos[fingerID] = vec;
				}
			}
		}
		float dySum = dyUp + dyDown;
		if (isDrag)
		{
			Vector3 position = contentViewRT.position;
			position.y -= dySum;
			contentViewRT.position = position;
			globalDY = dySum;
		}
		else
		{
			Vector3 position2 = contentViewRT.position;
			position2.y -= globalDY;
			contentViewRT.position = position2;
			// With no drag, the last drag delta keeps moving the content and decays by a factor of
			// (1 − 8·deltaTime) each frame. At 60 fps, this keeps about 87% per frame.
			globalDY -= globalDY * 8f * Time.deltaTime;
		}
		Vector3 localPosition = contentViewRT.localPosition;
		// If the content has not moved since the last frame, the clamping and recycling below are
		// skipped.
		if (tempCSRTLPosY == localPosition.y)
		{
			return;
		}
		int muki = 0;
		// The upper limit lets the last allowed index scroll fully into the mask. The lower limit
		// of -100 matches the start position.
		if (localPosition.y > contentSpaceH * (float)seigenTimes - maskH + contentH + 20f)
		{
			localPosition.y = contentSpaceH * (float)seigenTimes - maskH + contentH + 20f;
			contentViewRT.localPosition = localPosition;
		}
		if (localPosition.y < -100f)
		{
			localPosition.y = -100f;
			contentViewRT.localPosition = localPosition;
		}
		// The movement per frame is capped just under one cell spacing, so each cell needs at most
		// one jump per frame and the pool stays in order.
		if (tempCSRTLPosY < localPosition.y)
		{
			muki = 1;
			if (tempCSRTLPosY + contentSpaceH * 0.99f < localPosition.y)
			{
				localPosition.y = tempCSRTLPosY + contentSpaceH * 0.99f;
				contentViewRT.localPosition = localPosition;
			}
		}
		else if (tempCSRTLPosY > localPosition.y)
		{
			muki = -1;
			if (tempCSRTLPosY - contentSpaceH * 0.99f > localPosition.y)
			{
				localPosition.y = tempCSRTLPosY - contentSpaceH * 0.99f;
				contentViewRT.localPosition = localPosition;
			}
		}
		tempCSRTLPosY = localPosition.y;
		if (muki == 0)
		{
			return;
		}
		for (int j = 0; j < makeListTimes; j++)
		{
			Vector3 vector = contentList[j].transform.localPosition + localPosition;
			// Scrolling up, a cell above contentH+40 jumps below the pool and takes index
			// scrollNum. With scrollNum at 10, it gets index 10 and scrollNum becomes 11.
			if (muki == 1 && vector.y > contentH + 40f)
			{
				contentList[j].transform.localPosition -= Vector3.up * contentSpaceH * (float)makeListTimes;
				contentUpdMax(contentList[j].gameObject, j);
				scrollNum++;
			}
			else if (muki == -1 && vector.y < (0f - contentSpaceH) * ((float)makeListTimes - 1.1f))
			{
				// Scrolling down, scrollNum is decremented first and the cell jumps above the pool
				// with index scrollNum − makeListTimes. With 8 cells, 11 becomes 10 and the cell
				// gets index 2.
				contentList[j].transform.localPosition += Vector3.up * contentSpaceH * (float)makeListTimes;
				scrollNum--;
				contentUpdMin(contentList[j].gameObject, j);
			}
		}
	}

	/// <summary>
	/// A negative index, above the first item, hides the cell but still records the index in
	/// realContentListID.
	/// </summary>
	private void contentUpdMin(GameObject content, int i)
	{
		if (scrollNum - makeListTimes >= 0)
		{
			if (!content.activeInHierarchy)
			{
				content.gameObject.SetActive(value: true);
			}
			contentListID[i] = scrollNum - makeListTimes;
			listContentMane.itemUpdate(content, i, scrollNum - makeListTimes);
		}
		else
		{
			content.gameObject.SetActive(value: false);
		}
		realContentListID[i] = scrollNum - makeListTimes;
	}

	/// <summary>
	/// Shows the cell only while its index is at most seigenTimes; beyond that the cell is hidden
	/// but its index is still recorded.
	/// </summary>
	private void contentUpdMax(GameObject content, int i)
	{
		if (scrollNum <= seigenTimes)
		{
			if (!content.activeInHierarchy)
			{
				content.gameObject.SetActive(value: true);
			}
			contentListID[i] = scrollNum;
			listContentMane.itemUpdate(content, i, scrollNum);
		}
		else
		{
			content.gameObject.SetActive(value: false);
		}
		realContentListID[i] = scrollNum;
	}

	/// <summary>
	/// Uses the stored index without changing scrollNum, and hides the cell if the index falls
	/// outside 0 to seigenTimes.
	/// </summary>
	private void contentReUpdMax(GameObject content, int i)
	{
		int num = realContentListID[i];
		if (num <= seigenTimes && num >= 0)
		{
			if (!content.activeInHierarchy)
			{
				content.gameObject.SetActive(value: true);
			}
			contentListID[i] = num;
			listContentMane.itemUpdate(content, i, num);
		}
		else
		{
			content.gameObject.SetActive(value: false);
		}
	}

	public void buttonEnter(int t)
	{
		mouseOver = true;
	}

	public void buttonExit(int t)
	{
		mouseOver = false;
	}

	public void buttonUp()
	{
		mouseOver = false;
	}

	public void buttonDown()
	{
		mouseOver = true;
	}
}
