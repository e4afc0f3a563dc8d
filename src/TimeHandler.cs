/*
 * Holds an empty serializable TimeTransition type nested in a script.
 */
using System;
using UnityEngine;

public class TimeHandler : MonoBehaviour
{
	[Serializable]
	public class TimeTransition
	{
	}
}
