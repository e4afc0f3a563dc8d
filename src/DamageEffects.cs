using UnityEngine;

public class DamageEffects : MonoBehaviour
{
	/// <summary>
	/// Strength of the screen hit effect, 0 to 1; it fades in a second.
	/// </summary>
	public float strength;

	public void TakeDamage(Vector3 damage, bool down)
	{
		strength = Mathf.Clamp(damage.magnitude / 100f, 0f, 1f);
	}

	private void Update()
	{
		strength = Mathf.Clamp(strength - Time.deltaTime, 0f, 1f);
	}
}
