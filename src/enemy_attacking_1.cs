/*
 * Drives a NavMesh enemy that moves between attack positions handed out by a position_distributor,
 * and on each arrival either plays a shoot-then-crouch cycle or asks for another position.
 * Requests go out through request_for_next_attacking_pos and come back via next_pos_is, which
 * starts the move. Update polls the distance while running and tracks animator states while an
 * action plays. Hits forwarded by enemy_damage either pause the agent until the hit state ends or
 * raise being_hit briefly. A golden-bullet pause freezes Update until golden_effect_controller
 * clears its flag.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_attacking_1 : MonoBehaviour {

	public GameObject animtor_obj;
	public Animator anim_controller;
	/// <summary>
	/// Animator state names used as current_state_name: shooting (0) leads to crouch (1), and hit
	/// (2) is entered only from play_hit_2.
	/// </summary>
	private string[] states = {"shooting_state", "crouch_state", "hit_state"};
	private string current_state_name = string.Empty;
	private int max_shooting_allowed = 5;

	private NavMeshAgent agent;
	private position_distributor pos_distributor;
	private int mover_pos_number = -1;

	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	private Transform cam_transform;

	private int bullet_count;
	private Transform target_transform;
	private bool waiting_end_state;

	void Awake(){
		agent = GetComponent<NavMeshAgent>();
		pos_distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
	}
	// Use this for initialization
	void Start () {
		request_for_next_attacking_pos();
		GetComponent<ingame_music>().change_music(2);
	}
	
	// Update is called once per frame
	void Update () {
		// While the golden-bullet effect runs, no movement, arrival or animation checks happen.
		if(golden_effect_controller.is_golden_bullet){
			return;
		}
		// Set by stop_movement, so the agent resumes on the first frame after the golden-bullet
		// effect ends.
		if(golden_bullet_start){
			golden_bullet_start = false;
			start_movement();
		}
		if(is_running){
			counter++;
			// Distance is sampled every fifth frame; within 0.2 units the enemy counts as arrived,
			// and Random.Range(0,2) gives 0 or 1 for a coin flip between attacking and moving on.
			if(counter>=5){
				counter = 0;
				float dist = Vector3.Distance(transform.position, target_transform.position);
				if(dist<= 0.2f){
					agent.ResetPath();
					is_running = false;
					int rand = Random.Range(0,2);
					if(rand == 1){
						start_attack();
					}
					else{
						request_for_next_attacking_pos();
					}
				}
			}
		}
		// Two-phase wait: first until the animator enters current_state_name, then in
		// check_end_state until it leaves; without the first phase the state would count as
		// finished before its transition started.
		if(waiting_end_state){
			if(wait_for_anim_start){
				if(anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)){
					wait_for_anim_start = false;
				}
			}
			else{
				check_end_state();
			}
		}
	}

	private bool wait_for_anim_start;

	public void start_attack(){
		is_running = false;
		// With a limit of 0, the first exit from the shooting state makes shoot_counter 1, which
		// exceeds it, so one shooting cycle runs and then the crouch state follows.
		max_shooting_allowed = 0;
		anim_controller.SetBool("hide", true);
		anim_controller.SetBool("attack",true);
		anim_controller.SetBool("shoot",true);
		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states[0];
	}

	private int counter;

	public void check_end_state(){
		if(anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)){
			return;
		}
		waiting_end_state = false;
		if(current_state_name == states[0]){
			shoot_counter = shoot_counter + 1;
			if(shoot_counter<=max_shooting_allowed){
				waiting_end_state = true;
				wait_for_anim_start = true;
				current_state_name = states[0];
			}
			else{
				shoot_counter = 0;
				anim_controller.SetBool("shoot", false);
				anim_controller.SetBool("hide",false);
				anim_controller.SetBool("attack",false);
				waiting_end_state = true;
				wait_for_anim_start = true;
				current_state_name = states[1];
			}
		}
		else if(current_state_name == states[1]){
			// The end of the crouch closes the cycle by asking for a new position.
			request_for_next_attacking_pos();
		}
		else if(current_state_name == states[2]){
			// A hit taken while running stopped the agent, so it resumes here once the hit state
			// ends.
			agent.Resume();
			anim_controller.SetBool("being_hit",false);
		}
	}

	private bool is_running;

	public void move_to_next_pos(){
		agent.Resume();
		agent.SetDestination(target_transform.position);
		is_running = true;
		anim_controller.SetBool("running",true);
		agent.speed = Random.Range(3.5f,4.5f);
		anim_controller.SetFloat("rand_running", 0);
	}

	private int shoot_counter;

	private Transform player_transform;

	public void request_for_next_attacking_pos(){
		// The distributor receives this component and the current position number, and replies
		// through next_pos_is.
		pos_distributor.get_random_attacking_pos_2(this, mover_pos_number);
	}

	public void next_pos_is(Transform target_transform_is, int next_pos_number){
		target_transform = target_transform_is;
		mover_pos_number = next_pos_number;
		move_to_next_pos();
	}

	public void play_hit_2(){
		// Only a running enemy stops and waits for the hit state; otherwise being_hit is cleared
		// after 0.2 seconds so any current action keeps going.
		if(is_running){
			agent.Stop();
			anim_controller.SetBool("being_hit",true);
			waiting_end_state = true;	
			wait_for_anim_start = true;
			current_state_name = states[2];
		}
		else{
			anim_controller.SetBool("being_hit",true);
			Invoke("make_hit_false", 0.2f);
		}
	}

	public void make_hit_false(){
		anim_controller.SetBool("being_hit",false);
	}

	public void stop_movement(){
		agent.velocity = Vector3.zero;
		agent.Stop();
		golden_bullet_start = true;
	}

	public void start_movement(){
		agent.Resume();
	}

	private bool golden_bullet_start;

	public void release_position(){
		pos_distributor.release_attacking_pos(mover_pos_number);
	}
}
