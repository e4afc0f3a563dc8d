using UnityEngine;

public class Eyes : MonoBehaviour
{
	/// <summary>
	/// Seconds the eyes stay shut.
	/// </summary>
	public float closedTime;

	public void Blink()
	{
		closedTime = 0.15f;
	}

	private void Update()
	{
		if (closedTime > 0f)
		{
			closedTime -= Time.deltaTime;
		}
	}
}
