/*
 * Relays only pointer down and up events to optional delegates, each given buttonId; an unassigned
 * delegate leaves its event ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptUpDownExit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	public delegate void downFunc(int t);

	public delegate void upFunc(int t);

	public int buttonId;

	public downFunc down;

	public upFunc up;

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
}
