// The host's part, which the Unity editor and engine play in the game: the scenes as the editor
// holds them (art as blank placeholders), frames, the player's gun and the animator controllers.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class scenes {

	/// <summary>
	/// Places the object at (x, 0, z) before attaching the parent. The parent setter leaves the
	/// world position alone, so x and z are world coordinates, not offsets from the parent. With no
	/// parent, the object stays at the top level of the scene.
	/// </summary>
	static GameObject make(string name, string tag = "Untagged", float x = 0f, float z = 0f, GameObject parent = null){
		GameObject obj = new GameObject(name);
		obj.tag = tag;
		obj.transform.position = new Vector3(x, 0f, z);
		obj.transform.parent = parent?.transform;
		return obj;
	}

	static GameObject inactive(string name, string tag = "Untagged", GameObject parent = null){
		GameObject obj = make(name, tag, 0f, 0f, parent);
		// The object is switched off before any other component goes on it. Components added later
		// are therefore not awoken, and FindGameObjectsWithTag and the frame loop skip it until it
		// or a copy is activated.
		obj.SetActive(false);
		return obj;
	}

	/// <summary>
	/// The AudioSource goes on first, because sound_manager plays through the AudioSource of its
	/// own object. The clips are empty objects with only a name.
	/// </summary>
	static sound_manager sounds(GameObject obj){
		obj.AddComponent<AudioSource>();
		sound_manager manager = obj.AddComponent<sound_manager>();
		manager.click_sound = new AudioClip { name = "click" };
		manager.zombie_die_sound = new AudioClip { name = "zombie_die" };
		manager.attack_sound = new AudioClip { name = "attack" };
		manager.golden_shot_sound = new AudioClip { name = "golden_shot" };
		manager.chicken_dead_sound = new AudioClip { name = "chicken_dead" };
		manager.hit_sound = new AudioClip { name = "hit" };
		return manager;
	}

	static GameObject button(string name){
		GameObject obj = make(name);
		sprite_swapper swapper = obj.AddComponent<sprite_swapper>();
		swapper.on_sprite = new Sprite { name = "on" };
		swapper.off_sprite = new Sprite { name = "off" };
		// The Image starts on the very Sprite object held as on_sprite, because sprite_swap tells
		// the two sprites apart by reference.
		obj.AddComponent<Image>().sprite = swapper.on_sprite;
		return obj;
	}

	static void gui(){
		GameObject obj = make("gui", "ingamegui");
		// The Text sits on the same object as InGameGUI. Looking up the ingamegui tag and taking
		// its Text therefore reads what update_soldier_killed writes.
		obj.AddComponent<InGameGUI>().soldier_killed_text = obj.AddComponent<Text>();
	}

	public static (main_menu_1 menu, GameObject music_btn, GameObject sound_btn) menu(){
		// LoadScene first empties the objects and timers, so the menu scene holds only what is
		// made below.
		SceneManager.LoadScene("main_menu");
		sounds(make("Main Camera", "MainCamera")).gameObject.AddComponent<Camera>();
		GameObject obj = make("menu");
		// AddComponent awakes main_menu_1 before its panels are set. Its Start waits for the first
		// frame, by which time every field below is filled.
		main_menu_1 menu = obj.AddComponent<main_menu_1>();
		obj.AddComponent<links>();
		obj.AddComponent<Share>();
		// Only main_menu_panel begins shown; the other seven panels begin hidden.
		menu.banner_panel = inactive("banner_panel");
		menu.main_menu_panel = make("main_menu_panel");
		menu.level_selection_panel = inactive("level_selection_panel");
		menu.setting_menu_panel = inactive("setting_menu_panel");
		menu.mission_selection_panel = inactive("mission_selection_panel");
		menu.store_panel = inactive("store_panel");
		menu.rate_us_panel = inactive("rate_us_panel");
		menu.adv_panel = inactive("adv_panel");
		menu.anim = new GameObject[] { make("title_anim") };
		return (menu, button("music_btn"), button("sound_btn"));
	}

	/// <summary>
	/// Animator-driven enemies: 0 attacks, 1 walks with enemy_movement2 first, 2 also has
	/// enemy_movement1. Four attack spots.
	/// </summary>
	public static GameObject[] battle(){
		SceneManager.LoadScene("battle");
		gui();
		// The holder of the spots is tagged dest_wand and made before any enemy. enemy_movement2
		// looks that tag up in Awake, and AddComponent runs Awake at once.
		position_distributor distributor = make("attack_spots", "dest_wand").AddComponent<position_distributor>();
		distributor.attacking_pos = new Transform[] {
			make("spot0", "Untagged", -20f, 30f).transform, make("spot1", "Untagged", 0f, 30f).transform,
			make("spot2", "Untagged", 20f, 30f).transform, make("spot3", "Untagged", 0f, -30f).transform
		};
		sounds(make("interactive_sound", "interactive_sound"));
		make("bullet_manager").AddComponent<bullet_manager>();
		GameObject[] enemies = { enemy(0), enemy(1), enemy(2) };
		enemies[1].AddComponent<enemy_movement2>();
		// enemy_attacking_1 on enemy1 is disabled before the first frame, so it gets neither Start
		// nor Update until something enables it again.
		enemies[1].GetComponent<enemy_attacking_1>().enabled = false;
		enemies[2].AddComponent<enemy_movement1>();
		return enemies;
	}

	static GameObject enemy(int number){
		// The enemies stand at x = 0, 5 and 10, tagged enemy_soldier so that run finds them.
		GameObject obj = make("enemy" + number, "enemy_soldier", number * 5f);
		obj.AddComponent<NavMeshAgent>();
		obj.AddComponent<AudioSource>();
		obj.AddComponent<ingame_music>().tracks = new AudioClip[] {
			new AudioClip { name = "menu_track" }, new AudioClip { name = "calm_track" }, new AudioClip { name = "battle_track" }
		};
		enemy_attacking_1 attacker = obj.AddComponent<enemy_attacking_1>();
		// The Animator lives on the child model, which run reaches through GetComponentInChildren.
		attacker.animtor_obj = make("model", "Untagged", 0f, 0f, obj);
		attacker.anim_controller = attacker.animtor_obj.AddComponent<Animator>();
		enemy_damage damage = obj.AddComponent<enemy_damage>();
		// Each enemy gets its own hidden blood and explosion objects at the top level. The
		// feathers are a hidden child of the enemy, so they move with it.
		damage.blood_prefab = inactive("blood");
		damage.explosion_prefeb = inactive("explosion", "explosion");
		damage.freather_effect = inactive("feathers", "Untagged", obj);
		return obj;
	}

	/// <summary>
	/// The player's golden shot at the target: the bullet with its camera, and its flight started.
	/// </summary>
	public static void golden_shot(GameObject target){
		// The bullet starts at (0, 0, -40) and the camera 2 units behind it as its child, so the
		// camera travels with the bullet.
		GameObject bullet = make("golden_bullet", "Untagged", 0f, -40f);
		sounds(bullet);
		bullet.AddComponent<bullet_fade>().front_model = make("front_model", "Untagged", 0f, -40f, bullet);
		GameObject cam = make("golden_cam", "Untagged", 0f, -42f, bullet);
		cam.AddComponent<Animation>();
		cam.AddComponent<cam_backing>();
		golden_effect_controller shot = bullet.AddComponent<golden_effect_controller>();
		shot.cam_object = cam;
		// These calls come right after AddComponent: after the controller's Awake, but before its
		// Start, which waits for the next frame.
		shot.set_final_target(target.transform.position);
		shot.set_final_gb(target);
		shot.start_moving();
	}

	/// <summary>
	/// Legacy-animation enemies: a zombie, then a soldier, 5 units apart; the player 30 units off.
	/// </summary>
	public static GameObject[] legacy_battle(){
		SceneManager.LoadScene("legacy_battle");
		sounds(make("Main Camera", "MainCamera")).gameObject.AddComponent<Camera>();
		make("Player", "Player", 0f, -30f);
		gui();
		make("dest", "dest_pos").AddComponent<dest_positions>().dest_pos = new Transform[] {
			make("dest0", "Untagged", -10f, 10f).transform, make("dest1", "Untagged", 10f, 10f).transform
		};
		// One hidden bullet and one hidden blood object serve both enemies.
		GameObject bullet = inactive("enemy_bullet", "enemy_bullet");
		bullet.AddComponent<enemy_bullet_mover>();
		GameObject blood = inactive("blood");
		return new GameObject[] {
			legacy_enemy(enemy_controller.enemy_type.zombie, 0f, bullet, blood,
				"walk", "walk2", "idle", "run", "hit1", "hit2", "attack1", "attack2", "die1", "die2"),
			legacy_enemy(enemy_controller.enemy_type.soldier, 5f, bullet, blood,
				"walk", "idle", "aim", "run", "die", "shoot")
		};
	}

	static GameObject legacy_enemy(enemy_controller.enemy_type type, float x, GameObject bullet, GameObject blood, params string[] animations){
		// The object takes the name of the enum value: zombie or soldier.
		GameObject obj = make(type.ToString(), "enemy_soldier", x);
		obj.AddComponent<NavMeshAgent>();
		obj.AddComponent<BoxCollider>();
		obj.AddComponent<Rigidbody>().isKinematic = true;
		enemy_controller enemy = obj.AddComponent<enemy_controller>();
		enemy.type_of_enemy = type;
		enemy.animations = animations;
		// These enemies have no Animator anywhere, so run passes null to animate, which returns at
		// once; only their Animation clips drive them.
		enemy.anim = obj.AddComponent<Animation>();
		enemy.bullet_prefab = bullet;
		// Bullets and blood use the enemy's own transform as their starting point.
		enemy.bullet_fire_pos = obj.transform;
		enemy.blood_prefab = blood;
		enemy.blood_ins_pos = obj.transform;
		return obj;
	}

	/// <summary>
	/// The player's bullet hitting the enemy's trigger; damage 0 makes one without Damage.
	/// </summary>
	public static GameObject shoot(GameObject enemy, int damage){
		GameObject bullet = make("player_bullet", "Bullet");
		// GetComponent<Collider> below finds this BoxCollider, since BoxCollider is a subclass of
		// Collider.
		bullet.AddComponent<BoxCollider>();
		if(damage > 0){
			bullet.AddComponent<Damage>().Damage = damage;
		}
		// With the default RequireReceiver, an error is logged when no component of the enemy has
		// an OnTriggerEnter.
		enemy.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
		return bullet;
	}

	/// <summary>
	/// Frames of 1/60 s for the given real seconds, each followed by the animator controllers.
	/// </summary>
	public static void run(float seconds){
		// t counts real seconds, since each frame is 1/60 s before the time scale is applied. So
		// 0.1 gives about 6 frames and 8 gives about 480, however slowly game time runs.
		for(float t = 0f; t < seconds; t += 1f / 60f){
			Engine.Frame(1f / 60f);
			// Only active objects still tagged enemy_soldier are animated, so an enemy that has
			// been retagged stops changing state.
			foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("enemy_soldier")){
				animate(enemy.GetComponentInChildren<Animator>());
			}
		}
	}

	/// <summary>
	/// The enemy controller's transitions: hit_state while being_hit, shooting_state and aim in turn
	/// while shoot, crouch_state after the shooting, else idle. A disabled animator stands still.
	/// </summary>
	static void animate(Animator animator){
		if(animator == null || !animator.enabled){
			return;
		}
		System.Func<string, bool> in_state = state => animator.GetCurrentAnimatorStateInfo(0).IsName(state);
		// Each call makes one transition, so a flag held true makes the state alternate every
		// frame. With being_hit set, it goes hit_state, idle, hit_state and so on.
		if(animator.GetBool("being_hit")){
			animator.Play(in_state("hit_state") ? "idle" : "hit_state");
		}
		else if(animator.GetBool("shoot")){
			animator.Play(in_state("shooting_state") ? "aim" : "shooting_state");
		}
		else{
			// Leaving aim takes two calls: crouch_state first, then idle on the next.
			animator.Play(in_state("aim") ? "crouch_state" : "idle");
		}
	}
}
