/// <summary>
/// Game state shared between scenes.
/// </summary>
public class GameManager {
	public static int soldier_killed;
	public static int level_no;
}
