using UnityEngine;

/// <summary>
/// Names the player that owns a networked object.
/// </summary>
public class InternalNetworkOwner : MonoBehaviour
{
	public byte OwnerID;

	public bool IsMine()
	{
		return Player.localPlayer && Player.localPlayer.GetComponent<InternalNetworkOwner>().OwnerID == OwnerID;
	}
}
