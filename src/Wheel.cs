using UnityEngine;

public class Wheel : MonoBehaviour
{
	/// <summary>
	/// Seconds since the wheel last touched ground; HoverRaycaster sets it to 0.
	/// </summary>
	public float sinceGrounded;

	public float groundAmount;

	private void FixedUpdate()
	{
		sinceGrounded += Time.fixedDeltaTime;
	}
}
