namespace Landfall.Network
{
	public static class PhotonServerConnector
	{
		/// <summary>
		/// True only in a network match; set when a match is joined.
		/// </summary>
		public static bool IsNetworkMatch;
	}
}
