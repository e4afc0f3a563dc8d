using UnityEngine;

/// <summary>
/// Pushes its transform away from its resting place, from which a damped spring brings it back.
/// </summary>
public class WobbleShake : MonoBehaviour
{
	public float spring = 100f, drag = 20f;

	public Vector3 offset;

	private Vector3 velocity, rest;

	private void Start()
	{
		rest = transform.localPosition;
	}

	public void AddShakeWorld(Vector3 force, float multiplier, Vector3 position)
	{
		velocity += force * multiplier;
	}

	private void Update()
	{
		velocity += (offset * -spring - velocity * drag) * Time.deltaTime;
		offset += velocity * Time.deltaTime;
		transform.localPosition = rest + offset;
	}
}
