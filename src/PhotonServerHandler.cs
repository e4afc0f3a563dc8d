/*
 * Awake makes the latest handler the static instance. LocalPlayer needs Player.localPlayer to be
 * set, because it looks up that player's NetworkPlayer.
 */
using UnityEngine;

namespace Landfall.Network
{
	public class PhotonServerHandler : MonoBehaviour
	{
		public static PhotonServerHandler instance;

		public GameMode CurrentGameMode;

		public NetworkPlayer LocalPlayer
		{
			get
			{
				return Player.localPlayer.GetComponent<NetworkPlayer>();
			}
		}

		private void Awake()
		{
			instance = this;
		}
	}
}
