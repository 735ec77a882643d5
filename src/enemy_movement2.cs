using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks the enemy to a spot from position_distributor until start_action hands it over to
/// enemy_attacking_1, which stays disabled until then.
/// </summary>
public class enemy_movement2 : MonoBehaviour {

	private position_distributor pos_distributor;
	private int mover_pos_number = -1;

	void Awake(){
		pos_distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
	}
	void Start () {
		mover_pos_number = pos_distributor.take_random_pos(mover_pos_number);
		GetComponent<NavMeshAgent>().SetDestination(pos_distributor.attacking_pos[mover_pos_number].position);
	}

	public void start_action(){
		release_position();
		enabled = false;
		GetComponent<enemy_attacking_1>().enabled = true;
	}

	// enemy_attacking_1 is not running yet, so it only pulses being_hit.
	public void hit_play_2(){
		GetComponent<enemy_attacking_1>().play_hit_2();
	}

	public void stop_movement(){
		GetComponent<enemy_attacking_1>().stop_movement();
	}

	public void release_position(){
		pos_distributor.release_attacking_pos(mover_pos_number);
	}
}
