using UnityEngine;

/// <summary>
/// A damped spring that moves localScale to the target that SetHigh or SetLow picks. With spring 1
/// and drag 1 it settles without overshoot in about half a second.
/// </summary>
public class ScaleShake : MonoBehaviour
{
	public float spring = 1f, drag = 1f, forceToAdd, highToSet = 1f, lowToSet = 1f;

	public bool useTimeScale = true;

	private float scale = 1f, target = 1f, velocity;

	private void Start()
	{
		scale = target = transform.localScale.x;
	}

	public void SetHigh()
	{
		target = highToSet;
	}

	public void SetLow()
	{
		target = lowToSet;
	}

	public void AddForce()
	{
		velocity += forceToAdd;
	}

	private void Update()
	{
		float dt = useTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
		velocity += ((target - scale) * spring * 100f - velocity * drag * 20f) * dt;
		scale += velocity * dt;
		transform.localScale = Vector3.one * scale;
	}
}
