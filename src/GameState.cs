/*
 * Lists the states of a match; Level.Build sets Started before building.
 */
namespace Landfall.Network
{
	public enum GameState
	{
		WaitingForPlayers,
		Started
	}
}
