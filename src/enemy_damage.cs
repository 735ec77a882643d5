/*
 * Holds an enemy's health and turns damage into either a hit reaction or death, forwarding to
 * whichever of enemy_movement2 and enemy_attacking_1 is present and active. On death it frees the
 * held position, retags the object, updates kill counters and plays a sound, disables those AI
 * components, sets the animator's dead state and destroys the object six seconds later. Air
 * strikes and golden shots arrive through the same forwarding.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_damage : MonoBehaviour {

	[HideInInspector]
	public bool is_dead;
	private int health_value = 100;
	private NavMeshAgent navmesh;
	private int spwn_id_is;

	public GameObject blood_prefab;
	public GameObject freather_effect;
	public GameObject dead_rag_doll;
	public GameObject explosion_prefeb;

	private bool state_is;

	public Animator animator;
	[HideInInspector]
	public int text_no;

	// Use this for initialization
	void Start () {
		animator = GetComponentInChildren<Animator>();
		navmesh = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void damage_is(float damage_done){
		if(!is_dead){
			// The float damage is truncated toward zero, so 35.9 removes 35.
			health_value -= (int)damage_done;
			Instantiate(blood_prefab, transform.position, Quaternion.identity);
		
			if(health_value <= 0){
				is_dead = true;
				died_actions();
			}
			else{
				// Each AI component gets the hit only when present and active, so disabled ones
				// are skipped.
				if(GetComponent<enemy_movement2>()!=null && GetComponent<enemy_movement2>().isActiveAndEnabled){
					GetComponent<enemy_movement2>().hit_play_2();
				}
				if(GetComponent<enemy_attacking_1>()!=null && GetComponent<enemy_attacking_1>().isActiveAndEnabled){
					GetComponent<enemy_attacking_1>().play_hit_2();
				}
			}
		}
	}

	public void died_actions(){
		// Positions are released before the components are disabled below, since release only runs
		// on active ones.
		if(GetComponent<enemy_movement2>()!=null && GetComponent<enemy_movement2>().isActiveAndEnabled){
			GetComponent<enemy_movement2>().release_position();
		}
		if(GetComponent<enemy_attacking_1>()!=null && GetComponent<enemy_attacking_1>().isActiveAndEnabled){
			GetComponent<enemy_attacking_1>().release_position();
		}
		// The new tag keeps the dying object from matching lookups by its previous tag.
		gameObject.tag = "dead_soldier";
		GameManager.soldier_killed++;
		InGameGUI ingui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		ingui_script.update_soldier_killed();
		if(GameObject.FindGameObjectWithTag("interactive_sound") != null){
			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_chicken_dead");
		}
		if(GetComponent<enemy_movement2>()!=null && GetComponent<enemy_movement2>().isActiveAndEnabled){
			GetComponent<enemy_movement2>().enabled = false;
		}
		if(GetComponent<enemy_attacking_1>()!=null && GetComponent<enemy_attacking_1>().isActiveAndEnabled){
			GetComponent<enemy_attacking_1>().enabled = false;
		}
		navmesh.Stop();
		// The animator is enabled before the dead flag is set so the death state can play.
		animator.enabled = true;
		animator.SetBool("dead",true);
		freather_effect.SetActive(true);
		Invoke("destroy_me",6);
	}

	public void destroy_me(){
		Destroy(gameObject);
	}	

	public void die_with_air_strike(){
		// 1000 damage kills from full health; the explosion is spawned even if the enemy was
		// already dead.
		damage_is(1000);
		Instantiate(explosion_prefeb, transform.position, Quaternion.identity);
	}

	public void start_shooting(){
		// enemy_movement1 is called whenever present, without the active check used for
		// enemy_movement2.
		if(GetComponent<enemy_movement1>()!=null){
			GetComponent<enemy_movement1>().start_firing();
			animator.SetBool("scared_run", true);
		}
		if(GetComponent<enemy_movement2>()!=null && GetComponent<enemy_movement2>().isActiveAndEnabled){
			GetComponent<enemy_movement2>().start_action();
		}
	}

	public void my_spawn_id(){
	}

	public void golden_shot_stop_navmesh_agent(){
		if(GetComponent<enemy_movement2>()!=null && GetComponent<enemy_movement2>().isActiveAndEnabled){
			GetComponent<enemy_movement2>().stop_movement();
		}
		if(GetComponent<enemy_attacking_1>()!=null && GetComponent<enemy_attacking_1>().isActiveAndEnabled){
			GetComponent<enemy_attacking_1>().stop_movement();
		}
	}

}
