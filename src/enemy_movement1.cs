/*
 * start_firing turns on the shoot flag of the first Animator found.
 */
using UnityEngine;

public class enemy_movement1 : MonoBehaviour {

	public void start_firing(){
		GetComponentInChildren<Animator>().SetBool("shoot", true);
	}
}
