/*
 * Destroys its object in the first frame in which its summed deltaTime reaches seconds.
 */
using UnityEngine;

public class RemoveAfterSeconds : MonoBehaviour
{
	public float seconds;

	private float age;

	private void Update()
	{
		age += Time.deltaTime;
		if (age >= seconds)
		{
			Destroy(gameObject);
		}
	}
}
