/*
 * Pushes every rigidbody of a player, either at once with AddForce or as a force that
 * AddForceOverTime adds to and FixedUpdate applies while it decays. Both paths multiply the force
 * by 20 and apply it as acceleration, skipping destroyed rigidbodies.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerKnockback : MonoBehaviour
{
	private RigidbodyHolder allRigs;

	private StandingDataHandler standing;

	private WeaponHandler weapons;

	private List<Rigidbody> m_rigidbodies;

	private Vector3 currentForce;

	private void Start()
	{
		allRigs = GetComponent<RigidbodyHolder>();
		m_rigidbodies = allRigs.AllRigs;
	}

	private void FixedUpdate()
	{
		if (currentForce.magnitude > 0.1)
		{
			for (int i = 0; i < m_rigidbodies.Count; i++)
			{
				if (m_rigidbodies[i])
				{
					m_rigidbodies[i].AddForce(currentForce * 20f, ForceMode.Acceleration);
				}
			}
			// Decays 15% per physics step, and pushing stops once magnitude reaches 0.1; a force
			// of 10 is applied on 29 steps.
			currentForce *= 0.85f;
		}
	}

	public void AddForce(Vector3 force)
	{
		// The rigidbody list is re-read from the holder before each use so that rigidbodies added
		// after Start are pushed too.
		m_rigidbodies = allRigs.AllRigs;
		for (int i = 0; i < m_rigidbodies.Count; i++)
		{
			if (m_rigidbodies[i])
			{
				m_rigidbodies[i].AddForce(force * 20f, ForceMode.Acceleration);
			}
		}
	}

	public void AddForceOverTime(Vector3 force)
	{
		m_rigidbodies = allRigs.AllRigs;
		currentForce += force;
	}
}
