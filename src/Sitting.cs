/*
 * Holds the seat in use; GetOut clears it to null.
 */
using UnityEngine;

public class Sitting : MonoBehaviour
{
	public Transform seat;

	public void GetOut()
	{
		seat = null;
	}
}
