using UnityEngine;

/// <summary>
/// Reads the move keys into inputDirection and the sprint key into isSpringting.
/// </summary>
public class InputHandler : MonoBehaviour
{
	public bool isSpringting;

	public Vector3 inputDirection;

	private void Update()
	{
		isSpringting = Input.GetKey(KeyCode.LeftShift);
		inputDirection = new Vector3(Key(KeyCode.D) - Key(KeyCode.A), 0f, Key(KeyCode.W) - Key(KeyCode.S));
	}

	private float Key(KeyCode key)
	{
		return Input.GetKey(key) ? 1f : 0f;
	}
}
