/*
 * Runs a legacy-Animation enemy, zombie or soldier, through walking, running and attacking, and
 * handles its damage and death. It wanders between random points from a dest_positions script
 * until a hit calls start_running_state on itself and every other object tagged enemy_soldier.
 * Then soldiers run to a destination point and zombies to the player's starting position, stopping
 * within 4.5 units to attack. Update restarts the current clip whenever it stops, and each restart
 * of an attack clip fires a bullet. Each damage entry point lowers health_value and runs the same
 * death steps guarded by is_soldier_dead, so a kill is counted once and the object is destroyed
 * after 4 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class enemy_controller : MonoBehaviour {

	private GameObject player;
	private Vector3 player_pos;
	public Transform cam_transform;

	private dest_positions dest_script;

	private NavMeshAgent agent;

	private bool is_running;

	/// <summary>
	/// Indexed by the code: zombies use 0, 1 and 3 for movement, 4–5 on a hit, 6–7 for attacks and
	/// 8–9 for death; soldiers use 0 for movement, 4 for death and 5 for attack.
	/// </summary>
	public string[] animations;
	public Animation anim;
	private string current_animation;
	private int current_anim_id;
	private bool is_dead;
	private Vector3 target_point;
	private int counter;
	public int health_value = 100;

	[HideInInspector]
	public int my_pos_id = -1;

	public enum enemy_type {zombie, soldier};
	public enemy_type type_of_enemy;

	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;

	public GameObject blood_prefab;
	public Transform blood_ins_pos;

	public GameObject air_strike_explosion;

	public BoxCollider head_collider;
	public BoxCollider body_collider;

	private bool is_soldier_dead;

	private int bullet_count;

	public int damage_value_is = 35;

	private InGameGUI gui_script;
	
	private bool is_hitted;

	private bool is_walking;
	private float walk_stop_distance;

	void OnEnable(){
	}

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		// The player's position is captured once; running targets, facing and bullet targets all
		// use this snapshot, not the live transform.
		player_pos = player.transform.position;
		cam_transform = Camera.main.transform;

		agent = GetComponent<NavMeshAgent>();
		dest_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();
		is_running = false;
		is_walking = true;
		next_walk_destiny();
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
	}

	// Update is called once per frame
	void Update () {
		if(is_dead){
			return;
		}

		// Any GUI mode other than 0 freezes this enemy's logic.
		if(gui_script.Mode!=0){
			return;
		}

		// Only zombies halt for a hit reaction; soldiers keep moving while damaged.
		if(is_hitted && type_of_enemy == enemy_type.zombie){
			is_hit_playing();
			return;
		}

		if(is_walking){
			counter++;
			// Distance is checked every fifth frame; reaching within the random walk_stop_distance
			// picks a new wander point.
			if(counter>=5){
				counter = 0;
				float dist = Vector3.Distance(target_point, transform.position);
				if(dist<= walk_stop_distance){
					next_walk_destiny();
				}
			}
			// Looping is done by restarting the clip when it ends, and the return keeps walking
			// clear of the attack logic below.
			if(!anim.IsPlaying(current_animation)){
				anim.CrossFade(current_animation, 0.01f);
			}
			return;
		}
		else if(is_running){
			counter++;
			if(counter>=5){
				counter = 0;
				float dist = Vector3.Distance(target_point, transform.position);
				// Within 4.5 units the agent stops and attack clips are chosen; Update starts them
				// below.
				if(dist<=4.5f){
					is_running = false;
					agent.Stop(true);
					agent.ResetPath();
					set_attack_animations();
				}
			}
		}
		else{
			// Reached only while attacking, turning to face the player on the horizontal plane.
			transform.LookAt(new Vector3(player_pos.x, transform.position.y, player_pos.z));
		}

		// Every restart of an attack clip fires one bullet, so firing rate follows the clip
		// length.
		if(!anim.IsPlaying(current_animation)){
			anim.CrossFade(current_animation, 0.01f);
			if(type_of_enemy == enemy_type.zombie){
				if(current_animation == animations[6] || current_animation == animations[7]){
					fire_the_bullet();
				}
			}
			else if(type_of_enemy == enemy_type.soldier){
				if(current_animation == animations[5]){
					fire_the_bullet();
				}
			}
		}
	}

	/// <summary>
	/// Waits until the clip named "hit1" stops, then resumes a running zombie toward the player
	/// with a new speed and clip.
	/// </summary>
	public void is_hit_playing(){
		if(anim.IsPlaying("hit1")){
			return;
		}
		is_hitted = false;
		if(is_running){
			agent.SetDestination(player_pos);
			current_anim_id = Random.Range(0,2);
			agent.speed = Random.Range(5f,10f);
			// Random.Range(0,2) gives clip 0 or 1, but a speed of 8 or more, e.g. 9, switches to
			// clip 3.
			if(agent.speed >= 8){
				current_anim_id = 3;
			}
			anim["walk"].speed = 1.3f;
			anim.CrossFade(animations[current_anim_id], 0.01f);
			current_animation = animations[current_anim_id];
		}
	}

	/// <summary>
	/// Fixed 40 damage; every other tagged soldier and this enemy switch to running, each after its
	/// own random delay.
	/// </summary>
	public void damage_is(){
		if(!is_soldier_dead && type_of_enemy == enemy_type.zombie){
			is_hitted = true;
			if(is_running || is_walking){
				agent.Stop();
				anim.Stop();
				anim.CrossFade(animations[Random.Range(4,6)]);
			}	
		}
		health_value -= 40;

		GameObject[] soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");
		if(soldiers.Length>0){
			foreach(GameObject soldier in soldiers){
				if(soldier!=null && soldier != gameObject){
					soldier.SendMessage("start_running_state");
				}
			}
		}
		start_running_state();
		
		Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
		if(health_value <= 0 && !is_soldier_dead){
			is_dead = true;
			agent.Stop();
			anim.Stop();
			set_die_animation();
			disable_colliders();
			is_soldier_dead = true;
			GameManager.soldier_killed++;
			Destroy(gameObject, 4);
			Camera.main.SendMessage("play_zombie_die", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Only colliders tagged "Bullet" count; a Damage component sets the amount, otherwise 50 is
	/// taken.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Bullet")){
			if(!is_soldier_dead && type_of_enemy == enemy_type.zombie){
				is_hitted = true;
				if(is_running || is_walking){
					agent.Stop();
					anim.Stop();
					anim.CrossFade(animations[Random.Range(4,6)]);
				}
				
			}

			Damage bulletComp = other.gameObject.GetComponent<Damage>();
			if(bulletComp != null) {
				health_value -= bulletComp.Damage;

				// Damage above 80 sends explode with this position to the other soldiers, each
				// taking 100 if within 15 units.
				if(bulletComp.Damage > 80) {
					GameObject[] soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");
					if(soldiers.Length>0){
						foreach(GameObject soldier in soldiers){
							if(soldier!=null && soldier != gameObject){
								soldier.SendMessage("explode", transform.position);
							}
						}
					}
				}
			} else {
				health_value -= 50;
			}
			
			Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
			if(health_value <= 0 && !is_soldier_dead){
				is_dead = true;
				agent.Stop();
				anim.Stop();
				set_die_animation();
				disable_colliders();
				is_soldier_dead = true;
				GameManager.soldier_killed++;
				Destroy(gameObject, 4);

				// The bullet object is sent "Active" only when the hit kills.
				other.gameObject.SendMessage("Active");

				Camera.main.SendMessage("play_zombie_die", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Only a living zombie takes this damage; soldiers ignore it.
	/// </summary>
	public void damage(){
		if(!is_soldier_dead && type_of_enemy == enemy_type.zombie){
			is_hitted = true;
			if(is_running || is_walking){
				agent.Stop();
				anim.Stop();
				anim.CrossFade(animations[Random.Range(4,6)]);
			}
			health_value -= damage_value_is;
			Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
			if(health_value <= 0){
				is_dead = true;
				agent.Stop();
				set_die_animation();
				disable_colliders();
				is_soldier_dead = true;
				GameManager.soldier_killed++;
				Destroy(gameObject, 4);
				Camera.main.SendMessage("play_zombie_die", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void explode(Vector3 point){
		if(!is_soldier_dead){
			float dist = Vector3.Distance(transform.position, point);
			if(dist <= 15){
				// The Rigidbody is switched to a physics-driven body with gravity.
				GetComponent<Rigidbody>().isKinematic = false;
				GetComponent<Rigidbody>().useGravity = true;
				// 100 damage kills an enemy at its default full health of 100 in one blast.
				health_value -= 100;
				Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
				if(health_value <= 0){
					is_dead = true;
					agent.Stop();
					set_die_animation();
					disable_colliders();
					GameManager.soldier_killed++;
					is_soldier_dead = true;
					Destroy(gameObject, 4);
					Camera.main.SendMessage("play_zombie_die", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public void die_with_air_strike(){
		if(!is_soldier_dead){
			// 1000 damage drives health to zero from any starting value up to 1000.
			health_value -= 1000;
			Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
			if(health_value <= 0){
				is_dead = true;
				agent.Stop();
				set_die_animation();
				disable_colliders();
				is_soldier_dead = true;
				GameManager.soldier_killed++;
				if(air_strike_explosion != null){
					Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
				}
				Destroy(gameObject, 4);
				Camera.main.SendMessage("play_zombie_die", SendMessageOptions.DontRequireReceiver);
			}
		}
	}


	public void set_start_animations(){
		if(type_of_enemy == enemy_type.zombie){
			agent.speed = Random.Range(3.0f,6.0f);
			current_anim_id = Random.Range(0,2);
			current_anim_id = 3;
			anim[animations[0]].speed = 1.3f;
			anim[animations[3]].speed = 1.3f;
			anim.CrossFade(animations[current_anim_id], 0.01f);
			current_animation = animations[current_anim_id];
		}
		else if(type_of_enemy == enemy_type.soldier){
			agent.speed = Random.Range(7.0f,10.0f);
			current_anim_id = 0;
			anim.CrossFade(animations[current_anim_id], 0.01f);
			current_animation = animations[current_anim_id];
		}
	}

	/// <summary>
	/// No crossfade here: Update notices the clip is not playing, starts it and fires the first
	/// bullet.
	/// </summary>
	public void set_attack_animations(){
		if(type_of_enemy == enemy_type.zombie){
			current_anim_id = Random.Range(6,8);
			current_animation = animations[current_anim_id];
		}
		else if(type_of_enemy == enemy_type.soldier){
			current_anim_id = 5;
			current_animation = animations[current_anim_id];
		}
	}

	public void set_die_animation(){
		if(type_of_enemy == enemy_type.zombie){
			current_anim_id = Random.Range(8,10);
			anim.CrossFade(animations[current_anim_id], 0.1f);
			current_animation = animations[current_anim_id];
		}
		else if(type_of_enemy == enemy_type.soldier){
			current_anim_id = 4;
			anim.CrossFade(animations[current_anim_id], 0.1f);
			current_animation = animations[current_anim_id];
		}
	}

	public void disable_colliders(){
		BoxCollider bd = gameObject.GetComponent<BoxCollider>();
		bd.enabled = false;
	}

	public void fire_the_bullet(){
		// Bullets aim at the player position cached in Start; about half the shots also play an
		// attack sound on the main camera.
		GameObject bullet_ins = Instantiate(bullet_prefab, bullet_fire_pos.position, Quaternion.identity);
		enemy_bullet_mover mv_script = bullet_ins.GetComponent<enemy_bullet_mover>();
		mv_script.target = player_pos;
		bullet_count++;
		if(bullet_count%5 == 0){
			mv_script.target = player_pos;
		}
		int rand = Random.Range(0,2);
		if(rand == 1){
			Camera.main.SendMessage("play_attack_sound", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void start_running_state(){
		StartCoroutine(running_state());
	}
	
	/// <summary>
	/// A random 0.5–2.5 second delay staggers alerted enemies; an unset or out-of-range my_pos_id
	/// is replaced by a random destination index.
	/// </summary>
	private IEnumerator running_state(){
		float rand = Random.Range(0.5f, 2.5f);
		yield return new WaitForSeconds(rand);
		is_walking = false;
		if(health_value > 0){
			if(my_pos_id == -1 || my_pos_id >= dest_script.dest_pos.Length){
				my_pos_id = Random.Range(0, dest_script.dest_pos.Length);
			}
			if(type_of_enemy == enemy_type.soldier){
				target_point = dest_script.dest_pos[my_pos_id].position;
			}
			else if(type_of_enemy == enemy_type.zombie){
				target_point = player_pos;
			}
			agent.ResetPath();
			agent.SetDestination(target_point);
			// The 0.2 speed is overridden right away by set_start_animations, which sets 3–6 for
			// zombies or 7–10 for soldiers.
			agent.speed = 0.2f;
			set_start_animations();
			is_running = true;
		}
	}

	public void next_walk_destiny(){
		current_anim_id = 0;
		current_animation = animations[current_anim_id];
		int dest_id = Random.Range(0, dest_script.dest_pos.Length);
		target_point = dest_script.dest_pos[dest_id].position;
		agent.SetDestination(target_point);
		// Stop distance of 4–8 units makes the enemy turn before reaching a point, varying its
		// path.
		walk_stop_distance = Random.Range(4.0f, 8.0f);
		float walk_speed = Random.Range(0.8f, 1.2f);
		agent.speed = walk_speed;
		// The walk clip plays at the same factor as the agent speed, so 1.1 speed plays the clip
		// at 1.1×.
		anim[animations[0]].speed = walk_speed;
	}

	public void my_spawn_id(int id){
		my_pos_id = id;
	}

}
