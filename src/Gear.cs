/*
 * Gear tagged with a GearType, whose int value indexes CharacterGearHandler.worn.
 */
using System;

[Serializable]
public class Gear
{
	public enum GearType
	{
		ARMOR,
		HELMET
	}

	public GearType gearType;
}
