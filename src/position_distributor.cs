using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out the attack spots, so that no spot is held by two movers at once.
/// </summary>
public class position_distributor : MonoBehaviour {

	public Transform[] attacking_pos;
	private List<int> taken_pos = new List<int>();

	public void get_random_attacking_pos_2(enemy_attacking_1 mover, int current_pos_number){
		int next_pos_number = take_random_pos(current_pos_number);
		mover.next_pos_is(attacking_pos[next_pos_number], next_pos_number);
	}

	/// <summary>
	/// Frees the current spot and takes a random free one other than it, or the same one again
	/// when no other is free.
	/// </summary>
	public int take_random_pos(int current_pos_number){
		release_attacking_pos(current_pos_number);
		List<int> free_pos = new List<int>();
		for(int i = 0; i < attacking_pos.Length; i++){
			if(i != current_pos_number && !taken_pos.Contains(i)){
				free_pos.Add(i);
			}
		}
		int next_pos_number = free_pos.Count > 0 ? free_pos[Random.Range(0, free_pos.Count)] : current_pos_number;
		taken_pos.Add(next_pos_number);
		return next_pos_number;
	}

	public void release_attacking_pos(int pos_number){
		taken_pos.Remove(pos_number);
	}
}
