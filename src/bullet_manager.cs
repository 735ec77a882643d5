/*
 * Singleton that holds bullet settings: the enemy tag, a damage capacity and a sound flag;
 * should_golden_bullet is true only when exactly one object carries the enemy tag.
 */
using UnityEngine;

public class bullet_manager : Singleton<bullet_manager> {

	private string enemy_tag="enemy_soldier";
	[HideInInspector]
	public float bullet_damage_capacity=100f;
	[HideInInspector]
	public bool is_sound_on = true;
	
	public static bullet_manager Instance{
		get{ return mInstance as bullet_manager; }
		set{ mInstance = value; }
	}

	void Start(){
	}
	public bool should_golden_bullet(){

		if(GameObject.FindGameObjectWithTag (enemy_tag)!=null){
			if(GameObject.FindGameObjectsWithTag(enemy_tag).Length==1){
				return true;
			}
			else 
				return false;
		}
		else 
			return false;
	}
	public void set_enemy_tag(string tag_string){
		// An empty tag is ignored, keeping the previous one.
		if(tag_string==string.Empty)
			return;
		enemy_tag=tag_string;
	}
	public void set_bullet_damage_capacity(float new_capacity){
		bullet_damage_capacity=new_capacity;
	}

}
