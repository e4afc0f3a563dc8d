/*
 * Lists the two game modes that PhotonServerHandler.CurrentGameMode can hold.
 */
namespace Landfall.Network
{
	public enum GameMode
	{
		BattleRoyale,
		Deception
	}
}
