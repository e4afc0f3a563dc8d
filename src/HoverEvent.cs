/*
 * Passes pointer enter and exit calls on to enterEvent and exitEvent, whether they come from the
 * event system or are called directly. The listeners on those events decide what happens.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class HoverEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public UnityEvent enterEvent;

	public UnityEvent exitEvent;

	public void OnPointerEnter(PointerEventData eventData)
	{
		enterEvent.Invoke();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		exitEvent.Invoke();
	}
}
