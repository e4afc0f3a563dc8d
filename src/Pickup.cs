/*
 * An equippable item. EquipSlots values 0 to 4 index Inventory.equipment and set which slot it
 * fills.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
	public enum EquipSlots
	{
		WeaponSlot01,
		WeaponSlot02,
		WeaponSlot03,
		ArmorSlot,
		HeadSlot
	}

	public int m_itemIndex;
}
