using UnityEngine;

public class InventoryUI : MonoBehaviour
{
	public static InventoryUI instance;

	public bool isOpen;

	private void Awake()
	{
		instance = this;
	}

	public static void SetState(bool state)
	{
		instance.isOpen = state;
	}

	/// <summary>
	/// Shows the lockout screen among this UI's children in that mode.
	/// </summary>
	public void PlayLockoutScreen(UILockedOutScreen.LockedDoorMode mode, float time)
	{
		UILockedOutScreen screen = GetComponentInChildren<UILockedOutScreen>(includeInactive: true);
		screen.mode = mode;
		screen.gameObject.SetActive(true);
	}
}
