using System;
using FMODUnity;
using UnityEngine;

/// <summary>
/// The player's own sounds. The owner's weapon raises hitmarkAction on each hit it lands.
/// </summary>
public class Player2dSFX : MonoBehaviour
{
	public Action<Vector3, float, float, Damagable, float> hitmarkAction;

	[EventRef]
	public string damageSound;

	[EventRef]
	public string heartBeatSound;

	[EventRef]
	public string dieSound;

	public void TakeDamage()
	{
		RuntimeManager.PlayOneShot(damageSound, transform.position);
	}

	public void PlayHeartBeat()
	{
		RuntimeManager.PlayOneShot(heartBeatSound, transform.position);
	}

	public void Die()
	{
		RuntimeManager.PlayOneShot(dieSound, transform.position);
	}
}
