/*
 * Holds the current game state in one static field that all code shares.
 */
namespace Landfall.Network
{
	public static class ClientGameHandler
	{
		public static GameState CurrentGameState;
	}
}
