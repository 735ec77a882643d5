/*
 * Tests the main menu scene. Each test builds it through started_menu, presses buttons, and checks
 * the active panels, PlayerPrefs values and the static flags on GameManager1 and GameManager.
 * PlayerPrefs and these statics persist between tests, so tests that need first-run values call
 * PlayerPrefs.DeleteAll first. The assembly attribute below turns off parallel runs so tests never
 * touch that shared state at once. printed captures Console output to check which store links the
 * menu opens.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class menu_tests {

	/// <summary>
	/// Returns the menu and hands back the music and sound buttons after one 0.02 s step, so
	/// start-up code has already run.
	/// </summary>
	static main_menu_1 started_menu(out GameObject music_btn, out GameObject sound_btn){
		var (menu, music, sound) = scenes.menu();
		scenes.run(0.02f);
		music_btn = music;
		sound_btn = sound;
		return menu;
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter while act runs; finally puts the real console back even
	/// if act throws.
	/// </summary>
	static string printed(Action act){
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			act();
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void buttons_open_their_panels(){
		main_menu_1 menu = started_menu(out _, out _);
		menu.play_btn_presssed();
		Assert.True(menu.mission_selection_panel.activeSelf);
		Assert.False(menu.main_menu_panel.activeSelf);
		Assert.False(menu.anim[0].activeSelf);
		menu.mission_btn_pressed(2);
		menu.level_btn_pressed(3);
		// Mission 2 with level 3 sets level_no to 43 and opens the store panel in place of level
		// selection.
		Assert.Equal(43, GameManager.level_no);
		Assert.True(menu.store_panel.activeSelf);
		Assert.False(menu.level_selection_panel.activeSelf);
		// Closes the store by hand so the back buttons are checked from a known panel state.
		menu.store_panel.SetActive(false);
		menu.mission_btn_pressed(2);
		menu.back_of_level_selection_pressed();
		Assert.True(menu.mission_selection_panel.activeSelf);
		menu.back_of_mission_pressed();
		Assert.True(menu.main_menu_panel.activeSelf);
		Assert.False(menu.mission_selection_panel.activeSelf);
		menu.setting_btn_pressed();
		menu.back_of_setting_pressed();
		Assert.True(menu.main_menu_panel.activeSelf);
		Assert.False(menu.setting_menu_panel.activeSelf);
		menu.exit();
		Assert.True(menu.rate_us_panel.activeSelf);
		// Button presses play the click clip on the main camera.
		Assert.Equal("click", Camera.main.GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void start_writes_first_run_defaults_but_keeps_saved_ones(){
		// Coins and unlocked levels are saved before start, so only missing keys get defaults: 50
		// and 7 stay, air_strike_count becomes 4 and armour_selected -1.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("total_coins", 50);
		PlayerPrefs.SetInt("levels_unlocked", 7);
		started_menu(out _, out _);
		Assert.Equal(50, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(7, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.Equal(4, PlayerPrefs.GetInt("air_strike_count"));
		Assert.Equal(-1, PlayerPrefs.GetInt("armour_selected"));
	}

	[Fact]
	public void weapon_selection_opens_level_selection_once(){
		// When set, the flag opens level selection at start and is reset, so the next start shows
		// adv_panel instead.
		GameManager1.make_weapon_selection = true;
		main_menu_1 menu = started_menu(out _, out _);
		Assert.True(menu.level_selection_panel.activeSelf);
		Assert.False(menu.main_menu_panel.activeSelf);
		Assert.False(GameManager1.make_weapon_selection);
		menu = started_menu(out _, out _);
		Assert.False(menu.level_selection_panel.activeSelf);
		Assert.True(menu.adv_panel.activeSelf);
	}

	[Fact]
	public void toggles_keep_the_settings_through_a_restart(){
		PlayerPrefs.DeleteAll();
		main_menu_1 menu = started_menu(out GameObject music_btn, out GameObject sound_btn);
		menu.music_clicked(music_btn);
		menu.sound_clicked(sound_btn);
		Assert.True(GameManager1.isMusicMute);
		Assert.True(GameManager1.isSoundMute);
		Assert.Equal("off", music_btn.GetComponent<Image>().sprite.name);
		Assert.Equal("off", sound_btn.GetComponent<Image>().sprite.name);

		// The statics are reset by hand like a restart; the next start must read both mutes back
		// as true from the saved settings.
		GameManager1.isMusicMute = GameManager1.isSoundMute = false;
		menu = started_menu(out music_btn, out sound_btn);
		Assert.True(GameManager1.isMusicMute);
		Assert.True(GameManager1.isSoundMute);
		// With both muted, a Click message leaves the camera silent, and the battle scene loads
		// battle_track without playing it.
		Camera.main.SendMessage("Click");
		Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
		GameObject[] enemies = scenes.battle();
		scenes.run(0.02f);
		Assert.Equal("battle_track", enemies[0].GetComponent<AudioSource>().clip.name);
		Assert.False(enemies[0].GetComponent<AudioSource>().isPlaying);

		// Toggling again unmutes both, Click plays, and the unmuted sound setting survives another
		// start.
		menu = started_menu(out music_btn, out sound_btn);
		menu.music_clicked(music_btn);
		menu.sound_clicked(sound_btn);
		Assert.False(GameManager1.isMusicMute);
		Assert.False(GameManager1.isSoundMute);
		Camera.main.SendMessage("Click");
		Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
		started_menu(out _, out _);
		Assert.False(GameManager1.isSoundMute);
	}

	[Fact]
	public void links_open_the_store_of_the_platform(){
		main_menu_1 menu = started_menu(out _, out _);
		// The three link actions are checked, in order, through the lines they print for the
		// default platform.
		string opened = printed(() => { menu.rate_us_btn_pressed(); menu.more_game_pressed(); menu.share_game(); });
		Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE\n"
			+ "OpenURL https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID\n"
			+ "OpenURL mailto:?body=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3DYOUR_ANDROID_PACKAGE\n", opened);

		menu = scenes.menu().menu;
		// plate_form is switched before the first step, so start-up builds the amzn links.
		menu.GetComponent<links>().plate_form = links.game_for.amazon;
		scenes.run(0.02f);
		Assert.Equal("amzn://apps/android?p=YOUR_AMAZON_PACKAGE", links.rate_us_link);
		Assert.Equal("amzn://apps/android?p=YOUR_AMAZON_PACKAGE&showAll=1", links.more_games_link);

		// Setting the platform to iPhone makes start-up choose the iOS links; finally restores
		// LinuxPlayer so later tests see the default.
		Application.platform = RuntimePlatform.IPhonePlayer;
		try {
			started_menu(out _, out _);
			Assert.Equal("itms-apps://itunes.apple.com/app/idYOUR_IOS_APP_ID", links.rate_us_link);
			Assert.Equal("itms-apps://itunes.apple.com/app/idYOUR_IOS_APP_ID", links.more_games_link1);
		}
		finally {
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}
}
