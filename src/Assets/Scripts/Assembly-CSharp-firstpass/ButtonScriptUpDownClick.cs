/*
 * Relays pointer down, up and click events to optional delegates, each given buttonId, and ignores
 * enter and exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptUpDownClick : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	public delegate void downFunc(int t);

	public delegate void upFunc(int t);

	public delegate void clickFunc(int t);

	public int buttonId;

	public downFunc down;

	public upFunc up;

	public clickFunc click;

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

	/// <summary>
	/// In the EventSystem a click follows the up event, and only when press and release land on the
	/// same object.
	/// </summary>
	public void OnPointerClick(PointerEventData e)
	{
		if (click != null)
		{
			click(buttonId);
		}
	}
}
