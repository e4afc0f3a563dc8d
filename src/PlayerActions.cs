using UnityEngine;

namespace TABGInput
{
	/// <summary>
	/// The keys bound to each of the player's actions.
	/// </summary>
	public class PlayerActions
	{
		public static PlayerActions Instance = new PlayerActions();

		public KeyCode[] m_Interact = { KeyCode.E };

		public static string GetCurrentBinds(KeyCode[] action)
		{
			return string.Join(" / ", action);
		}
	}
}
