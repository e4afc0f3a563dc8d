using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Something the player can interact with. The player's interaction calls the LookAt hooks while
/// it looks at it and Interact when it uses it.
/// </summary>
public class Interactable : MonoBehaviour
{
	public string PromptText;

	public UnityEvent interactEvent;

	public virtual void Interact()
	{
		interactEvent.Invoke();
	}

	public virtual void LookAt()
	{
	}

	public virtual void LookAtEnter()
	{
	}

	public virtual void LookAtExit()
	{
	}
}
