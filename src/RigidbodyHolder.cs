/*
 * At Awake, records the active rigidbodies on its object and children; rigidbodies added later are
 * not included.
 */
using System.Collections.Generic;
using UnityEngine;

public class RigidbodyHolder : MonoBehaviour
{
	public List<Rigidbody> AllRigs;

	private void Awake()
	{
		AllRigs = new List<Rigidbody>(GetComponentsInChildren<Rigidbody>());
	}
}
