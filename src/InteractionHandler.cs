using UnityEngine;

public class InteractionHandler : MonoBehaviour
{
	/// <summary>
	/// Takes the slot's item out of the inventory and puts it into the world at the player.
	/// </summary>
	public void Drop(int itemIndex, int quantity, bool dropEquipment, Pickup.EquipSlots slot, bool dropSkin, bool takeAllFromStack)
	{
		Inventory inventory = GetComponent<Inventory>();
		Pickup pickup = inventory.GetEquipmentInSlot(slot);
		inventory.equipment[(int)slot] = null;
		pickup.transform.SetParent(null);
		pickup.transform.position = transform.position;
		pickup.gameObject.SetActive(true);
	}
}
