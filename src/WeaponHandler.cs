using UnityEngine;

public class WeaponHandler : MonoBehaviour
{
	private Pickup.EquipSlots currentWeapon;

	/// <summary>
	/// Setting it, even to the same slot, shows that slot's weapon and hides the other weapons.
	/// </summary>
	public Pickup.EquipSlots CurrentWeapon
	{
		get
		{
			return currentWeapon;
		}
		set
		{
			currentWeapon = value;
			for (Pickup.EquipSlots slot = Pickup.EquipSlots.WeaponSlot01; slot <= Pickup.EquipSlots.WeaponSlot03; slot++)
			{
				GameObject weapon = GetComponent<Inventory>().GetEquipmentPickup(slot);
				if (weapon)
				{
					weapon.SetActive(slot == value);
				}
			}
		}
	}
}
