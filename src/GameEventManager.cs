/// <summary>
/// The game's four events. Scripts subscribe in Start or OnEnable; a trigger raises its event only
/// where it has handlers.
/// </summary>
public static class GameEventManager
{
	public delegate void GameEvent ();

	public static event GameEvent GameStart;
	public static event GameEvent GameNextLevel;
	public static event GameEvent GameOver;
	public static event GameEvent GameReturnTitle;

	public static void triggerGameStart ()
	{
		if (GameStart != null) {
			GameStart ();
		}
	}

	public static void triggerGameOver ()
	{
		if (GameOver != null) {
			GameOver ();
		}
	}

	public static void triggerGameReturnTitle ()
	{
		if (GameReturnTitle != null) {
			GameReturnTitle ();
		}
	}
}
