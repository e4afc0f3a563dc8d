using UnityEngine;

public class Skydiving : MonoBehaviour
{
	public float launchSpeed = 30f;

	/// <summary>
	/// Sends every rigidbody of the object along direction.
	/// </summary>
	public void Launch(Vector3 direction)
	{
		foreach (Rigidbody rig in GetComponentsInChildren<Rigidbody>())
		{
			rig.AddForce(direction * launchSpeed, ForceMode.VelocityChange);
		}
	}
}
