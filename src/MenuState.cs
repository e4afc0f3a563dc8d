/// <summary>
/// One static menu state shared by all code, starting at Main.
/// </summary>
public static class MenuState
{
	public enum TABGMenuState
	{
		Main,
		Options,
		Escape
	}

	public static TABGMenuState CurrentMenuState = TABGMenuState.Main;
}
