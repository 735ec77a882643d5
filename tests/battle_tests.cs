/*
 * Exercises the battle scenes through xunit tests that build a scene with scenes.battle or
 * scenes.legacy_battle, advance simulated time with scenes.run, and then check tags, animator
 * flags, positions and counters. GameManager.soldier_killed is static and outlives a test, so kill
 * checks compare against a value captured before the kills. Tests rely on fixed roles per array
 * index, such as enemies[2] being the one that fires at once. run_until is shared with
 * legacy_enemy_tests and steps in fixed 1/60 s frames. Because the statics are shared, the
 * assembly attribute in the menu tests turns off parallel runs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class battle_tests {

	/// <summary>
	/// Steps the scene one 1/60 s frame at a time until done returns true or the seconds of
	/// simulated time pass; seconds 2 allows about 120 frames.
	/// </summary>
	public static void run_until(Func<bool> done, float seconds){
		for(float t = 0f; t < seconds && !done(); t += 1f / 60f){
			scenes.run(1f / 60f);
		}
		// done is checked once more after the loop, so a condition first met on the last frame
		// still passes.
		Assert.True(done());
	}

	/// <summary>
	/// Reads the kill count from the Text tagged ingamegui; int.Parse throws if the label holds
	/// anything but a number.
	/// </summary>
	static int killed_shown(){
		return int.Parse(GameObject.FindGameObjectWithTag("ingamegui").GetComponent<Text>().text);
	}

	[Fact]
	public void bullet_manager_holds_the_shot_settings(){
		GameObject[] enemies = scenes.battle();
		scenes.run(0.02f);
		bullet_manager manager = bullet_manager.Instance;
		Assert.Same(UnityEngine.Object.FindObjectOfType(typeof(bullet_manager)), manager);
		// Reflection reads the private enemy_tag field, since the manager exposes only a setter
		// for it.
		FieldInfo enemy_tag = typeof(bullet_manager).GetField("enemy_tag", BindingFlags.NonPublic | BindingFlags.Instance);
		manager.set_enemy_tag("enemy_zombie");
		// An empty tag must leave the previous value in place, as the next assertion checks.
		manager.set_enemy_tag("");
		Assert.Equal("enemy_zombie", enemy_tag.GetValue(manager));
		// With all enemies alive neither tag enables the golden bullet; once enemies[1] and
		// enemies[2] are destroyed it does.
		Assert.False(manager.should_golden_bullet());
		manager.set_enemy_tag("enemy_soldier");
		Assert.False(manager.should_golden_bullet());
		UnityEngine.Object.Destroy(enemies[1]);
		UnityEngine.Object.Destroy(enemies[2]);
		// Destroy takes effect at frame end, so a step must run before the count of living enemies
		// changes.
		scenes.run(0.02f);
		Assert.True(manager.should_golden_bullet());
	}

	[Fact]
	public void golden_shot_kills_and_lets_the_others_move_again(){
		GameObject[] enemies = scenes.battle();
		scenes.run(0.5f);
		scenes.golden_shot(enemies[0]);
		// While the golden shot lasts, time scale is halved and enemies[2] stays put; a second
		// later the target is dead, time scale is back at 1, the flag is cleared and enemies[2]
		// moves again.
		Assert.Equal(0.5f, Time.timeScale);
		Vector3 stopped_at = enemies[2].transform.position;
		scenes.run(0.05f);
		Assert.Equal(stopped_at, enemies[2].transform.position);
		scenes.run(1f);
		Assert.Equal("dead_soldier", enemies[0].tag);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(golden_effect_controller.is_golden_bullet);
		Assert.NotEqual(stopped_at, enemies[2].transform.position);
	}

	[Fact]
	public void attacker_shoots_and_crouches_at_its_spot_then_moves_on(){
		GameObject enemy = scenes.battle()[0];
		Animator animator = enemy.GetComponentInChildren<Animator>();
		// Allows up to 60 s of simulated time for the attacker to reach a spot and start shooting.
		run_until(() => animator.GetBool("shoot"), 60f);
		Vector3 spot = enemy.transform.position;
		Transform[] spots = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>().attacking_pos;
		// The enemy must stand within 0.2 units of one of the distributor's attacking spots.
		Assert.Contains(spots, s => Vector3.Distance(s.position, spot) <= 0.2f);
		// After shooting, the animator must enter crouch_state within 1 s with shoot cleared, then
		// the enemy must leave the spot by more than 1 unit within 2 s.
		run_until(() => animator.GetCurrentAnimatorStateInfo(0).IsName("crouch_state"), 1f);
		Assert.False(animator.GetBool("shoot"));
		run_until(() => Vector3.Distance(enemy.transform.position, spot) > 1f, 2f);
	}

	[Fact]
	public void a_hit_stops_a_running_enemy_until_hit_state_ends(){
		GameObject[] enemies = scenes.battle();
		scenes.run(0.5f);
		Animator animator = enemies[0].GetComponentInChildren<Animator>();
		// Both enemies take a 40 hit; enemies[0] is expected to freeze, while enemies[1] keeps
		// walking and never raises being_hit.
		enemies[0].GetComponent<enemy_damage>().damage_is(40);
		enemies[1].GetComponent<enemy_damage>().damage_is(40);
		Vector3 hit_at = enemies[0].transform.position;
		Vector3 walker_hit_at = enemies[1].transform.position;
		// 30 frames of 1/60 s cover 0.5 s, which must still fall inside the hit state.
		for(int frame = 0; frame < 30; frame++){
			Engine.Frame(1f / 60f);
		}
		Assert.Equal(hit_at, enemies[0].transform.position);
		Assert.True(animator.GetBool("being_hit"));
		Assert.NotEqual(walker_hit_at, enemies[1].transform.position);
		Assert.False(enemies[1].GetComponentInChildren<Animator>().GetBool("being_hit"));
		// Another 0.2 s ends the hit state, so enemies[0] moves again and being_hit is cleared.
		scenes.run(0.2f);
		Assert.NotEqual(hit_at, enemies[0].transform.position);
		Assert.False(animator.GetBool("being_hit"));
	}

	[Fact]
	public void no_spot_is_shared_and_a_dead_enemy_frees_its_own(){
		GameObject[] enemies = scenes.battle();
		position_distributor distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
		// Trimming to three spots lets three enemies fill every one of them, so a spot freed by a
		// death is the only place left to go.
		distributor.attacking_pos = distributor.attacking_pos.Take(3).ToArray();
		// Maps an enemy to the spot within 0.2 units of it, or null when it stands on none.
		Func<GameObject, Transform> spot_of = enemy => distributor.attacking_pos.FirstOrDefault(s => Vector3.Distance(s.position, enemy.transform.position) <= 0.2f);
		scenes.run(15f);
		Transform[] held = enemies.Select(spot_of).ToArray();
		Assert.DoesNotContain(null, held);
		// No null and three distinct spots together prove that no two enemies share a spot.
		Assert.Equal(3, held.Distinct().Count());
		// Three hits of 40 kill enemies[0]; enemies[2] must then reach held[0] while enemies[1]
		// keeps held[1].
		for(int hit = 0; hit < 3; hit++){
			enemies[0].GetComponent<enemy_damage>().damage_is(40);
		}
		run_until(() => spot_of(enemies[2]) == held[0], 20f);
		Assert.Equal(held[1], spot_of(enemies[1]));
	}

	[Fact]
	public void three_hits_of_40_kill_and_an_air_strike_explodes(){
		GameObject[] enemies = scenes.battle();
		scenes.run(0.1f);
		// Captures the static counter so the test checks a rise of one per death, whatever earlier
		// tests counted.
		int killed = GameManager.soldier_killed;
		enemy_damage damage = enemies[0].GetComponent<enemy_damage>();
		damage.damage_is(40);
		damage.damage_is(40);
		// Two hits of 40 leave the soldier alive, and the third kills it.
		Assert.Equal("enemy_soldier", enemies[0].tag);
		damage.damage_is(40);
		Assert.Equal("dead_soldier", enemies[0].tag);
		Assert.Equal(killed + 1, GameManager.soldier_killed);
		Assert.Equal(killed + 1, killed_shown());
		Assert.True(enemies[0].GetComponentInChildren<Animator>().GetBool("dead"));
		Assert.False(enemies[0].GetComponent<enemy_attacking_1>().enabled);
		Assert.Equal("chicken_dead", GameObject.FindGameObjectWithTag("interactive_sound").GetComponent<AudioSource>().clip.name);
		// A hit on a dead body must not count a second kill.
		damage.damage_is(40);
		Assert.Equal(killed + 1, GameManager.soldier_killed);
		// The body still exists after 5.5 s and is gone after 6.5 s.
		scenes.run(5.5f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("dead_soldier"));
		scenes.run(1f);
		Assert.Null(GameObject.FindGameObjectWithTag("dead_soldier"));

		Assert.Null(GameObject.FindGameObjectWithTag("explosion"));
		// An air strike kills at once, spawns an object tagged explosion and raises the shown
		// count to two above the start.
		enemies[1].GetComponent<enemy_damage>().die_with_air_strike();
		Assert.Equal("dead_soldier", enemies[1].tag);
		Assert.NotNull(GameObject.FindGameObjectWithTag("explosion"));
		Assert.Equal(killed + 2, killed_shown());
	}

	[Fact]
	public void start_shooting_fires_or_hands_over_to_the_attack(){
		GameObject[] enemies = scenes.battle();
		scenes.run(0.1f);
		// On start_shooting, enemies[2] sets shoot and scared_run at once, while enemies[1] turns
		// off enemy_movement2 and sets its track and running one step later.
		foreach(GameObject enemy in enemies){
			enemy.GetComponent<enemy_damage>().start_shooting();
		}
		Animator firing = enemies[2].GetComponentInChildren<Animator>();
		Assert.True(firing.GetBool("shoot"));
		Assert.True(firing.GetBool("scared_run"));
		Assert.False(enemies[1].GetComponent<enemy_movement2>().enabled);
		// The clip is still null right after the call, so the audio is assigned on a later frame.
		Assert.Null(enemies[1].GetComponent<AudioSource>().clip);
		scenes.run(0.1f);
		Assert.Equal("battle_track", enemies[1].GetComponent<AudioSource>().clip.name);
		Assert.True(enemies[1].GetComponentInChildren<Animator>().GetBool("running"));
	}
}

/// <summary>
/// Drives the older enemy_controller scene built by scenes.legacy_battle, reusing
/// battle_tests.run_until for waits.
/// </summary>
public class legacy_enemy_tests {

	[Fact]
	public void alerted_enemies_run_attack_and_fire_at_the_player(){
		GameObject[] enemies = scenes.legacy_battle();
		scenes.run(1f);
		// At first enemies[0] moves at 1.2 or less; after the soldier is hit down to 60 and 2.6 s
		// pass, it runs at 3 or faster.
		Assert.True(enemies[0].GetComponent<NavMeshAgent>().speed <= 1.2f);
		enemy_controller soldier = enemies[1].GetComponent<enemy_controller>();
		soldier.damage_is();
		Assert.Equal(60, soldier.health_value);
		scenes.run(2.6f);
		Assert.True(enemies[0].GetComponent<NavMeshAgent>().speed >= 3f);
		GameObject bullet = null;
		// The lambda stores the first enemy_bullet found in bullet as a side effect of the check.
		battle_tests.run_until(() => (bullet = GameObject.FindGameObjectWithTag("enemy_bullet")) != null, 20f);
		Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
		Assert.Equal(player, bullet.GetComponent<enemy_bullet_mover>().target);
		// Waits up to 3 s for that bullet to drop out of the enemy_bullet list, then checks it
		// ended exactly on the player's position.
		battle_tests.run_until(() => !GameObject.FindGameObjectsWithTag("enemy_bullet").Contains(bullet), 3f);
		Assert.Equal(player, bullet.transform.position);
	}

	[Fact]
	public void damage_rules_and_a_body_counted_once(){
		GameObject[] enemies = scenes.legacy_battle();
		scenes.run(0.1f);
		enemy_controller zombie = enemies[0].GetComponent<enemy_controller>();
		enemy_controller soldier = enemies[1].GetComponent<enemy_controller>();
		// A shot with 0 brings the soldier to 50; damage() then lowers the zombie to 65 but leaves
		// the soldier at 50.
		scenes.shoot(enemies[1], 0);
		Assert.Equal(50, soldier.health_value);
		zombie.damage();
		soldier.damage();
		Assert.Equal(65, zombie.health_value);
		Assert.Equal(50, soldier.health_value);
		int killed = GameManager.soldier_killed;
		// Two damage_is calls kill the soldier from 50 and count one kill.
		soldier.damage_is();
		soldier.damage_is();
		Assert.Equal(killed + 1, GameManager.soldier_killed);
		// The collider is turned off on death, and the later hit and shot leave the count
		// unchanged.
		Assert.False(enemies[1].GetComponent<BoxCollider>().enabled);
		soldier.damage_is();
		scenes.shoot(enemies[1], 0);
		Assert.Equal(killed + 1, GameManager.soldier_killed);
		// The body keeps its enemy_soldier tag for 3.5 s and is gone by 4.5 s.
		scenes.run(3.5f);
		Assert.Contains(enemies[1], GameObject.FindGameObjectsWithTag("enemy_soldier"));
		scenes.run(1f);
		Assert.DoesNotContain(enemies[1], GameObject.FindGameObjectsWithTag("enemy_soldier"));
	}

	[Fact]
	public void a_heavy_bullet_blows_up_the_others_within_15_units(){
		// Repeats the setup with enemies[0] 16 and then 14 units from enemies[1], on either side
		// of the 15-unit blast radius.
		foreach(float distance in new[] { 16f, 14f }){
			GameObject[] enemies = scenes.legacy_battle();
			scenes.run(0.1f);
			enemies[0].transform.position = enemies[1].transform.position + new Vector3(distance, 0f, 0f);
			int killed = GameManager.soldier_killed;
			// A shot with 100 kills enemies[1]; at 14 units enemies[0] also drops to 0 health, its
			// Rigidbody stops being kinematic and kills rise by 2 instead of 1.
			scenes.shoot(enemies[1], 100);
			scenes.run(0.02f);
			// No object tagged Bullet may remain one step after the shot.
			Assert.Null(GameObject.FindGameObjectWithTag("Bullet"));
			bool blown_up = distance <= 15f;
			Assert.Equal(blown_up ? 0 : 100, enemies[0].GetComponent<enemy_controller>().health_value);
			Assert.Equal(!blown_up, enemies[0].GetComponent<Rigidbody>().isKinematic);
			Assert.Equal(killed + (blown_up ? 2 : 1), GameManager.soldier_killed);
		}
	}
}
