using UnityEngine;

public class RagdollHandler : MonoBehaviour
{
	public float notRagdollMultiplier = 1f;

	/// <summary>
	/// Seconds the body stays fallen; -1 for none.
	/// </summary>
	public float timeToFall = -1f;

	public void Fall(float seconds)
	{
		if (timeToFall < seconds)
		{
			timeToFall = seconds;
		}
	}

	private void Update()
	{
		if (timeToFall > 0f)
		{
			timeToFall -= Time.deltaTime;
		}
	}
}
