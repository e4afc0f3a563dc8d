using UnityEngine;

public class SendImpulse : MonoBehaviour
{
	/// <summary>
	/// Kicks the element's ScaleShake.
	/// </summary>
	public void Pulse()
	{
		GetComponent<ScaleShake>().AddForce();
	}
}
