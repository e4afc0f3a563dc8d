using UnityEngine;

public class MovementHandler : MonoBehaviour
{
	public float jumpForce = 7f;

	/// <summary>
	/// Scales the player's movement. Damage lowers it and it recovers to 1 within a second.
	/// </summary>
	public float movementMultiplier = 1f;

	private StandingDataHandler standingData;

	private RigidbodyHolder rigs;

	private PlayerSounds sounds;

	private void Awake()
	{
		standingData = GetComponent<StandingDataHandler>();
		rigs = GetComponent<RigidbodyHolder>();
		sounds = GetComponent<PlayerSounds>();
	}

	private void Update()
	{
		movementMultiplier = Mathf.Clamp(movementMultiplier + Time.deltaTime, 0f, 1f);
	}

	/// <summary>
	/// Jumps only from the ground: within 0.2 s of standing on it.
	/// </summary>
	public void Jump(bool playSound)
	{
		if (standingData.sinceGrounded > 0.2f)
		{
			return;
		}
		foreach (Rigidbody rig in rigs.AllRigs)
		{
			rig.AddForce(Vector3.up * jumpForce, ForceMode.VelocityChange);
		}
		if (playSound)
		{
			sounds.Jump();
		}
	}

	public void TakeMovementDamage(float damage)
	{
		movementMultiplier = Mathf.Clamp(movementMultiplier - damage * 0.01f, 0.2f, 1f);
	}
}
