using System.Collections.Generic;

namespace Landfall.Network
{
	/// <summary>
	/// The player's side of a network match. Its OwnerID names it; teammates share a team.
	/// </summary>
	public class NetworkPlayer : InternalNetworkOwner
	{
		private static readonly List<NetworkPlayer> players = new List<NetworkPlayer>();

		public byte team;

		public bool IsImpostor;

		private bool diedLocal;

		private void Awake()
		{
			players.RemoveAll(p => !p);
			players.Add(this);
		}

		/// <summary>
		/// Asks the match server for a new health state; the state it sends back is assigned.
		/// </summary>
		public void RequestNewHealthState(float newHealth)
		{
			MatchServer.Send(newHealth, state => GetComponent<PlayerDeath>().AssignNewHealth(state, damage: false));
		}

		/// <summary>
		/// Teammates who are neither down nor dead.
		/// </summary>
		public int GetVeryAliveTeamMateCount()
		{
			int count = 0;
			foreach (NetworkPlayer p in players)
			{
				PlayerDeath death = p.GetComponent<PlayerDeath>();
				if (p != this && p && p.team == team && !p.diedLocal && !death.dead && !death.isDown)
				{
					count++;
				}
			}
			return count;
		}

		public void DieLocal()
		{
			diedLocal = true;
		}
	}
}
