/*
 * Drives a menu scene by switching UI panels on and off from button callbacks, and passes the
 * player's choices on through static fields. On start it writes default saved values and loads the
 * mute flags from PlayerPrefs into GameManager1. It then opens either level selection, when
 * GameManager1.make_weapon_selection is set, or the main menu together with adv_panel. The screen
 * flow runs from the main menu to mission selection, then level selection, then the store. Most
 * handlers send "screen_change" to banner_panel and "Click" to the main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class main_menu_1 : MonoBehaviour {

	/// <summary>
	/// Static, so level_btn_pressed can read the mission chosen earlier by mission_btn_pressed.
	/// </summary>
	public static int mission_no = 0;
	public GameObject banner_panel;
	private bool isMusicMute;
	private bool isSoundMute;
	public GameObject level_selection_panel;
	public GameObject setting_menu_panel;
	public GameObject main_menu_panel;
	public GameObject mission_selection_panel;
	public GameObject store_panel;
	public GameObject rate_us_panel;
	public GameObject adv_panel;
	private int levels_unlocked = 1;
	private int level_no;
	private GameObject ads_obj;
	/// <summary>
	/// Objects hidden whenever the main menu is left for missions or settings.
	/// </summary>
	public GameObject[] anim;

	// Use this for initialization
	void Start () {
		banner_panel.SetActive (true);
		// DontRequireReceiver keeps Unity from logging an error when nothing on banner_panel
		// handles "screen_change".
		banner_panel.SendMessage("screen_change",SendMessageOptions.DontRequireReceiver);
		set_player_prefs ();
		// A stored "yes" means muted, and any other value leaves music on; "Audio" works the same
		// way for sound.
		if (PlayerPrefs.GetString ("Music") == "yes") {
			isMusicMute = true;
		} else {
			isMusicMute = false;
		}
		if (PlayerPrefs.GetString ("Audio") == "yes") {
			isSoundMute = true;
		} else {
			isSoundMute = false;
		}
		GameManager1.isMusicMute = isMusicMute;
		GameManager1.isSoundMute = isSoundMute;
		// Seeds one unlocked level on the first run, so the read below always finds a stored
		// value.
		if (!PlayerPrefs.HasKey("levels_unlocked")) {
			PlayerPrefs.SetInt ("levels_unlocked", 1);
		}
		levels_unlocked = PlayerPrefs.GetInt ("levels_unlocked");
		// The flag is cleared as it is used, so a later load of this scene shows the main menu
		// again.
		if (GameManager1.make_weapon_selection) {
			GameManager1.make_weapon_selection = false;
			main_menu_panel.SetActive (false);
			level_selection_panel.SetActive (true);
		} else {
			adv_panel.SetActive (true);
		}
		// If no object carries the tag, ads_obj stays null.
		if (GameObject.FindGameObjectWithTag ("ads_obj") != null) {
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	public void play_btn_presssed()
	{
		banner_panel.SendMessage("screen_change",SendMessageOptions.DontRequireReceiver);
		main_menu_panel.SetActive (false);
		adv_panel.SetActive (false);
		mission_selection_panel.SetActive (true);
		// Plain SendMessage requires a receiver, so the main camera needs a component with a
		// "Click" method or Unity logs an error.
		Camera.main.SendMessage ("Click");
		if (anim.Length > 0) {
			foreach (GameObject g in anim) {
				g.SetActive (false);
			}
		}
	}

	public void setting_btn_pressed()
	{
		banner_panel.SendMessage("screen_change",SendMessageOptions.DontRequireReceiver);
		main_menu_panel.SetActive (false);
		setting_menu_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
		if (anim.Length > 0) {
			foreach (GameObject g in anim) {
				g.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Shows the rate-us panel instead of quitting.
	/// </summary>
	public void exit()
	{
		rate_us_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void rate_us_btn_pressed()
	{
		Application.OpenURL (links.rate_us_link);
		Camera.main.SendMessage ("Click");
	}
	public void more_game_pressed()
	{
		Application.OpenURL (links.more_games_link);
		Camera.main.SendMessage ("Click");
	}
	public void mission_btn_pressed(int mission_no1)
	{
		banner_panel.SendMessage("screen_change",SendMessageOptions.DontRequireReceiver);
			mission_no = mission_no1;
			mission_selection_panel.SetActive (false);
			level_selection_panel.SetActive (true);
			Camera.main.SendMessage ("Click");
		
	}

	public void back_of_mission_pressed()
	{
		banner_panel.SendMessage("screen_change",SendMessageOptions.DontRequireReceiver);
		main_menu_panel.SetActive (true);
		adv_panel.SetActive (true);
		mission_selection_panel.SetActive (false);
		Camera.main.SendMessage ("Click");
	}

	public void level_btn_pressed(int level_no_pressed)
	{
		banner_panel.SendMessage("screen_change",SendMessageOptions.DontRequireReceiver);
			if (read_date.dev_release) {
				show_ads ();
			}
			level_no = level_no_pressed;
			// Each mission spans a block of 20 levels, so mission 2 with level button 3 gives 3 +
			// 2 * 20 = 43.
			level_no = level_no_pressed + main_menu_1.mission_no * 20;
			GameManager.level_no = level_no;
			level_selection_panel.SetActive (false);
			// Choosing a level opens the store panel rather than starting play directly.
			store_panel.SetActive (true);
			Camera.main.SendMessage ("Click");
	}

	public void back_of_level_selection_pressed()
	{
		level_selection_panel.SetActive (false);
		mission_selection_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}

	public void music_clicked(GameObject button_clicked)
	{
		// Flips the mute state, saves it and mirrors it into GameManager1, so the setting takes
		// effect now and on the next start.
		if (!isMusicMute) {
			Camera.main.SendMessage ("Click");
			isMusicMute = true;
			PlayerPrefs.SetString ("Music", "yes");
			GameManager1.isMusicMute = true;
		} else {
				Camera.main.SendMessage ("Click");
			isMusicMute = false;
			PlayerPrefs.SetString ("Music", "no");
			GameManager1.isMusicMute = false;
		}
		// The button object itself must handle "sprite_swap" to show the new state.
		button_clicked.SendMessage ("sprite_swap");
	}
	public void sound_clicked(GameObject sound_btnClicked) {
		if (!isSoundMute) {
				
			Camera.main.SendMessage ("Click");
			isSoundMute = true;
			PlayerPrefs.SetString ("Audio", "yes");
			GameManager1.isSoundMute = true;
		} else {
				Camera.main.SendMessage ("Click");
			isSoundMute = false;
			PlayerPrefs.SetString ("Audio", "no");
			GameManager1.isSoundMute = false;
		}
		// Sound uses its own "sprite_swap2" handler.
		sound_btnClicked.SendMessage ("sprite_swap2");
	}

	public void back_of_setting_pressed()
	{
		banner_panel.SendMessage("screen_change",SendMessageOptions.DontRequireReceiver);
		if (read_date.dev_release) {
			show_ads ();
		}
		setting_menu_panel.SetActive (false);
		main_menu_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void show_ads()
	{
		if (ads_obj != null) {
		}
	}

	public void open_more_games1()
	{
		Application.OpenURL (links.more_games_link1);
	}

	public void fb_btn()
	{
		Application.OpenURL (links.fb_link);
	}
	public void privacy_btn()
	{
		Application.OpenURL (links.privacy_link);
	}
	public void share_game()
	{
		Share scrpt = (Share) FindObjectOfType(typeof(Share));
		scrpt.share_game ();
	}
	/// <summary>
	/// Writes a key only when it is missing, so a saved value is never overwritten; a fresh install
	/// starts with 5 coins, 4 air strikes and 2 medic packs.
	/// </summary>
	void set_player_prefs()
	{
		if (!PlayerPrefs.HasKey ("total_coins")) {
			PlayerPrefs.SetInt ("total_coins", 5);
		}
		if (!PlayerPrefs.HasKey ("air_strike_count")) {
			PlayerPrefs.SetInt ("air_strike_count", 4);
		}
		if (!PlayerPrefs.HasKey ("medic_pack_count")) {
			PlayerPrefs.SetInt ("medic_pack_count", 2);
		}
		if (!PlayerPrefs.HasKey ("armour_selected")) {
			PlayerPrefs.SetInt ("armour_selected", -1);
		}
		if (!PlayerPrefs.HasKey ("armour_equipped")) {
			PlayerPrefs.SetInt ("armour_equipped", 0);
		}
		if (!PlayerPrefs.HasKey ("rate_us_pressed")) {
			PlayerPrefs.SetInt ("rate_us_pressed", 0);
		}
	}
}
