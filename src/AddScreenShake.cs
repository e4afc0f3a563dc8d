using UnityEngine;

public class AddScreenShake : MonoBehaviour
{
	public float force = 10f;

	/// <summary>
	/// Shakes the local player's view.
	/// </summary>
	public void DoShake()
	{
		Player.localPlayer.GetComponentInChildren<WobbleShake>().AddShakeWorld(Vector3.up * force, 1f, transform.position);
	}
}
