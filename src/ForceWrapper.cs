using UnityEngine;

/// <summary>
/// The direction of a hit with the hit part and the player tag, as sent with damage.
/// </summary>
public class ForceWrapper
{
	public Vector3 force;

	public byte hit;

	public byte playerTag;

	public ForceWrapper(Vector3 force, byte hit, byte playerTag)
	{
		this.force = force;
		this.hit = hit;
		this.playerTag = playerTag;
	}
}
