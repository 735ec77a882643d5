/*
 * Moves the bullet straight at target at speed per game second, destroying it once MoveTowards
 * lands exactly on target.
 */
using UnityEngine;

public class enemy_bullet_mover : MonoBehaviour {

	[HideInInspector]
	public Vector3 target;
	public float speed = 30f;

	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if(Vector3.Distance(transform.position, target) == 0){
			Destroy(gameObject);
		}
	}
}
