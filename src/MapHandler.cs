namespace Landfall.Network
{
	public static class MapHandler
	{
		/// <summary>
		/// True while the minimap is open.
		/// </summary>
		public static bool isMiniMap;
	}
}
