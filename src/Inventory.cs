using UnityEngine;

public class Inventory : MonoBehaviour
{
	/// <summary>
	/// The equipped pickups, indexed by Pickup.EquipSlots.
	/// </summary>
	public Pickup[] equipment = new Pickup[5];

	public Pickup GetEquipmentInSlot(Pickup.EquipSlots slot)
	{
		return equipment[(int)slot];
	}

	public GameObject GetEquipmentPickup(Pickup.EquipSlots slot)
	{
		Pickup pickup = GetEquipmentInSlot(slot);
		return pickup ? pickup.gameObject : null;
	}

	/// <summary>
	/// Takes the attachments, the pickups under the slot's weapon, off it into the inventory.
	/// </summary>
	public void RemoveAllAttatchmentsFromSlot(Pickup.EquipSlots slot)
	{
		Pickup weapon = GetEquipmentInSlot(slot);
		foreach (Pickup attachment in weapon.GetComponentsInChildren<Pickup>(includeInactive: true))
		{
			if (attachment != weapon)
			{
				attachment.transform.SetParent(transform);
			}
		}
	}
}
