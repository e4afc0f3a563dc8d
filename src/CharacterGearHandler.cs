using UnityEngine;

public class CharacterGearHandler : MonoBehaviour
{
	/// <summary>
	/// The gear worn, indexed by Gear.GearType.
	/// </summary>
	public Gear[] worn = new Gear[2];

	public void AttachGear(Gear gear)
	{
		worn[(int)gear.gearType] = gear;
	}

	public void RemoveGear(Gear.GearType type)
	{
		worn[(int)type] = null;
	}
}
