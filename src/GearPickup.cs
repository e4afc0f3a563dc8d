/// <summary>
/// A pickup carrying its own new Gear, which starts with the default ARMOR type.
/// </summary>
public class GearPickup : Pickup
{
	public Gear gear = new Gear();
}
