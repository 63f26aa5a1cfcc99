/*
 * Forwards Unity EventSystem pointer enter, exit, down, up and click events to assignable
 * delegates, passing this component's buttonId so one handler can serve many buttons. Each
 * delegate is optional, and an unassigned one leaves its event ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScript : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
	public delegate void exitFunc(int t);

	public delegate void enterFunc(int t);

	public delegate void downFunc(int t);

	public delegate void upFunc(int t);

	public delegate void clickFunc(int t);

	/// <summary>
	/// The only value handed to every delegate; nothing here checks that it is unique.
	/// </summary>
	public int buttonId;

	public exitFunc exit;

	public enterFunc enter;

	public downFunc down;

	public upFunc up;

	public clickFunc click;

	public void OnPointerEnter(PointerEventData e)
	{
		if (enter != null)
		{
			enter(buttonId);
		}
	}

	public void OnPointerDown(PointerEventData e)
	{
		if (down != null)
		{
			down(buttonId);
		}
	}

	public void OnPointerUp(PointerEventData e)
	{
		if (up != null)
		{
			up(buttonId);
		}
	}

	public void OnPointerClick(PointerEventData e)
	{
		if (click != null)
		{
			click(buttonId);
		}
	}

	public void OnPointerExit(PointerEventData e)
	{
		if (exit != null)
		{
			exit(buttonId);
		}
	}
}
