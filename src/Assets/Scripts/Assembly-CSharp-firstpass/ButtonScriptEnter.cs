/*
 * Hover-only relay: passes pointer enter and exit events, with buttonId, to optional delegates and
 * handles no press or click events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptEnter : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	public delegate void exitFunc(int t);

	public delegate void enterFunc(int t);

	public int buttonId;

	public exitFunc exit;

	public enterFunc enter;

	public void OnPointerEnter(PointerEventData e)
	{
		if (enter != null)
		{
			enter(buttonId);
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
