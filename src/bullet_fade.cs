/*
 * fade_out hides the front model and leaves the bullet itself active.
 */
using UnityEngine;

public class bullet_fade : MonoBehaviour {

	public GameObject front_model;

	public void fade_out(){
		front_model.SetActive(false);
	}
}
