/// <summary>
/// Three static fields, shared by every script and kept across scene loads.
/// </summary>
public static class Constants
{
	public static float game_speed;

	public static bool isNeedLives;

	public static bool GameStarted;
}
