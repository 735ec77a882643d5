// The start: plays the host through the menu and the two kinds of battle, printing each step.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class start {

	/// <summary>
	/// The three parts run in turn in one process. Each scene call empties the objects and timers,
	/// but static fields, Time.time, Time.timeScale and the in-memory PlayerPrefs carry over from
	/// one part to the next.
	/// </summary>
	static void Main(){
		menu();
		battle();
		legacy_battle();
	}

	static string active(params GameObject[] panels){
		// Gives, for example, "main_menu_panel shown, adv_panel hidden", going by each object's
		// own active flag.
		return string.Join(", ", Array.ConvertAll(panels, p => p.name + (p.activeSelf ? " shown" : " hidden")));
	}

	static void menu(){
		var (menu, music_btn, sound_btn) = scenes.menu();
		// A few frames run first, so the Start methods of the menu scripts have run before any
		// button is pressed.
		scenes.run(0.1f);
		Console.WriteLine("Menu: " + active(menu.main_menu_panel, menu.adv_panel, menu.banner_panel));
		menu.play_btn_presssed();
		menu.mission_btn_pressed(1);
		menu.level_btn_pressed(3);
		Console.WriteLine("Play, mission 1, level 3: level_no " + GameManager.level_no + ", " + active(menu.store_panel));
		menu.back_of_level_selection_pressed();
		Console.WriteLine("Back: " + active(menu.level_selection_panel, menu.mission_selection_panel));
		menu.back_of_mission_pressed();
		Console.WriteLine("Back: " + active(menu.mission_selection_panel, menu.main_menu_panel));
		menu.setting_btn_pressed();
		Console.WriteLine("Settings: " + active(menu.setting_menu_panel));
		menu.music_clicked(music_btn);
		menu.sound_clicked(sound_btn);
		Console.WriteLine("Music and sound toggled: saved Music " + PlayerPrefs.GetString("Music") + ", Audio " + PlayerPrefs.GetString("Audio")
			+ "; muted music " + GameManager1.isMusicMute + ", sound " + GameManager1.isSoundMute
			+ "; sprites " + music_btn.GetComponent<Image>().sprite.name + ", " + sound_btn.GetComponent<Image>().sprite.name);
		// Each button is clicked a second time, to print the flags after toggling twice.
		menu.music_clicked(music_btn);
		menu.sound_clicked(sound_btn);
		Console.WriteLine("Toggled back: muted music " + GameManager1.isMusicMute + ", sound " + GameManager1.isSoundMute);
		menu.back_of_setting_pressed();
		Console.WriteLine("Back: " + active(menu.setting_menu_panel, menu.main_menu_panel));
		menu.rate_us_btn_pressed();
		menu.more_game_pressed();
		menu.open_more_games1();
		menu.fb_btn();
		menu.privacy_btn();
		menu.share_game();
		menu.exit();
		Console.WriteLine("Exit: " + active(menu.rate_us_panel));
	}

	static void battle(){
		GameObject[] enemies = scenes.battle();
		// At the agents' speed of 3.5 units per second, 8 s of game time lets an enemy cover up to
		// 28 units.
		scenes.run(8f);
		foreach(GameObject enemy in enemies){
			// clip?.name prints empty when no track has been set on the enemy's AudioSource.
			Console.WriteLine(enemy.name + " at " + enemy.transform.position + ", playing " + enemy.GetComponent<AudioSource>().clip?.name);
		}
		foreach(GameObject enemy in enemies){
			enemy.GetComponent<enemy_damage>().start_shooting();
		}
		scenes.run(1f);
		Console.WriteLine("start_shooting: enemy1 attacking " + enemies[1].GetComponent<enemy_attacking_1>().enabled
			+ ", enemy2 shooting " + enemies[2].GetComponentInChildren<Animator>().GetBool("shoot"));
		// Three hits of 40 each, 120 in all, with the tag and the shown kill count printed after
		// each hit.
		for(int hit = 1; hit <= 3; hit++){
			enemies[0].GetComponent<enemy_damage>().damage_is(40);
			scenes.run(0.1f);
			Console.WriteLine("Hit " + hit + " on enemy0: tag " + enemies[0].tag + ", kills shown " + GameObject.FindGameObjectWithTag("ingamegui").GetComponent<Text>().text);
		}
		scenes.golden_shot(enemies[1]);
		Console.WriteLine("Golden shot at enemy1: time scale " + Time.timeScale);
		// Taken before the frames of the shot, to compare with enemy2's position two seconds
		// later.
		Vector3 before = enemies[2].transform.position;
		scenes.run(1f);
		Console.WriteLine("Golden shot over: enemy1 " + enemies[1].tag + ", time scale " + Time.timeScale + ", golden " + golden_effect_controller.is_golden_bullet);
		scenes.run(1f);
		Console.WriteLine("enemy2 moved again from " + before + " to " + enemies[2].transform.position);
		enemies[2].GetComponent<enemy_damage>().die_with_air_strike();
		// True only for an active object tagged explosion; the hidden explosion objects made with
		// the enemies are not found.
		Console.WriteLine("Air strike on enemy2: tag " + enemies[2].tag + ", explosion " + (GameObject.FindGameObjectWithTag("explosion") != null));
		scenes.run(7f);
		Console.WriteLine("After 7 s: bodies left " + GameObject.FindGameObjectsWithTag("dead_soldier").Length);
	}

	static void legacy_battle(){
		GameObject[] enemies = scenes.legacy_battle();
		scenes.run(2f);
		Console.WriteLine("Walking: zombie at " + enemies[0].transform.position + ", soldier at " + enemies[1].transform.position);
		enemies[1].GetComponent<enemy_controller>().damage_is();
		Console.WriteLine("damage_is on the soldier: health " + enemies[1].GetComponent<enemy_controller>().health_value);
		int bullets = 0;
		// Sampled once a second, so a bullet alive across several samples is counted each time.
		// The total counts sightings, not shots.
		for(int second = 0; second < 15; second++){
			scenes.run(1f);
			bullets += GameObject.FindGameObjectsWithTag("enemy_bullet").Length;
		}
		Console.WriteLine("Running and attacking: zombie at " + enemies[0].transform.position + ", soldier at " + enemies[1].transform.position
			+ ", enemy bullets seen " + bullets);
		enemies[0].GetComponent<enemy_controller>().damage();
		Console.WriteLine("Zombie damage(): health " + enemies[0].GetComponent<enemy_controller>().health_value);
		// Kept so that only the kills made by the shot below are printed.
		int killed = GameManager.soldier_killed;
		// Puts the zombie 10 units along x from the soldier; the zombie's children move with it.
		enemies[0].transform.position = enemies[1].transform.position + new Vector3(10f, 0f, 0f);
		scenes.shoot(enemies[1], 100);
		Console.WriteLine("Bullet of 100 on the soldier: soldier " + enemies[1].GetComponent<enemy_controller>().health_value
			+ ", zombie 10 units off " + enemies[0].GetComponent<enemy_controller>().health_value + ", kills " + (GameManager.soldier_killed - killed));
		scenes.run(5f);
		// Counts the active objects still tagged enemy_soldier.
		Console.WriteLine("After 5 s: enemies left " + GameObject.FindGameObjectsWithTag("enemy_soldier").Length);
	}
}
