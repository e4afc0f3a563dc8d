// Stand-in for the sound engine's integration: a one-shot is written to the log and kept for a
// test to read; no sound plays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
	public static class RuntimeManager
	{
		public static readonly List<(string path, Vector3 position, float volume)> played = new();

		public static void PlayOneShot(string path, Vector3 position, float volume = 1, float pitch = 1)
		{
			played.Add((path, position, volume));
			Debug.Log($"sound {path} at {position}, volume {volume}");
		}
	}

	public class EventRefAttribute : Attribute { }
}
