using UnityEngine;

public class Car : MonoBehaviour
{
	/// <summary>
	/// Its inputDirection.x steers.
	/// </summary>
	public InputHandler input;

	public Rigidbody mainRig;
}
