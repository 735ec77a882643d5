/// <summary>
/// Menu choices shared between scenes.
/// </summary>
public class GameManager1 {
	public static bool make_weapon_selection;
	public static bool isMusicMute;
	public static bool isSoundMute;
}
