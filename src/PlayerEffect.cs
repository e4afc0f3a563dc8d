/*
 * Base for effects that act on a target transform with a strength multiplier.
 */
using UnityEngine;

public abstract class PlayerEffect : MonoBehaviour
{
	public abstract void DoEffect(Transform target, float multiplier);
}
