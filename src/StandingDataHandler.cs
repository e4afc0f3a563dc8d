using UnityEngine;

public class StandingDataHandler : MonoBehaviour
{
	/// <summary>
	/// Seconds since the player last stood on ground.
	/// </summary>
	public float sinceGrounded;

	private void FixedUpdate()
	{
		sinceGrounded += Time.fixedDeltaTime;
	}
}
