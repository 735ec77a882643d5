using UnityEngine;

/// <summary>
/// Plays the slow-motion shot. It moves this object from its start to the target, applies damage,
/// restores time and then destroys itself.
/// </summary>
public class golden_effect_controller : MonoBehaviour {
	public static bool is_golden_bullet;
	private Vector3 final_target;
	private GameObject final_gb;
	public GameObject cam_object;
	private bool start_movement;
	private float speed_of_bullet=200f;
	private float bullet_damage_value=10f;
	private GameObject zoom_panel;
	private Animation cam_anim;
	private float speed_lerper;
	private float time_of_lerper=0.25f;
	private Vector3 start_position;
	void Awake(){
		stop_all_enemies();   // to stop the enemies which are on the animator part
		// Update later eases this toward 0.1, and manipulate_final_effect resets it to 1.
		Time.timeScale=0.5f;   // make the zoom time scale
		is_golden_bullet=true;
		if(GameObject.FindGameObjectWithTag("zoom_panel")!=null){
			zoom_panel=GameObject.FindGameObjectWithTag("zoom_panel");
			zoom_panel.SetActive(false);
		}
	}
	void Start () {
		speed_of_bullet=10f;
		// play the golden shot effect on the interactive_sound gameobject
		if(GameObject.FindGameObjectWithTag("interactive_sound")!=null)
			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_golden_shot");
		
		GameObject.FindGameObjectWithTag("enemy_soldier").GetComponentInChildren<Animator>().enabled=false;
		cam_anim=cam_object.GetComponent<Animation>();
		
		// Ties flight time to the camera clip. For example, a 2.9 s clip gives 0.2 s.
		time_of_lerper=cam_anim["cam_anim1"].length/14.5f;
		cam_anim["cam_anim1"].speed=2.5f;
		start_position=transform.position;
	}
	
	void Update () {
		// A time scale of zero means the game is paused, so the flight freezes.
		if(Time.timeScale<=0)
			return;
		if(start_movement){
			// deltaTime is scaled, so slowing time also stretches the flight in real time.
			speed_lerper+=(Time.deltaTime)/time_of_lerper;
			Time.timeScale=Mathf.MoveTowards(Time.timeScale,0.1f,0.5f*Time.deltaTime);
				transform.position=Vector3.Lerp(start_position, final_target,speed_lerper);
				// Lerp clamps at the target, so without final_gb the object waits there.
				if(speed_lerper>=1f && final_gb!=null)
			manipulate_final_effect();
		
		}
	
	}
	public void set_final_target(Vector3 target_to_set){
		final_target=target_to_set;
	
		transform.LookAt(final_target);
	}
	public void set_final_gb(GameObject gb_to_set){
		// A null object is ignored and the earlier one kept.
		if(gb_to_set!=null)
			final_gb=gb_to_set;
	}
	public void manipulate_final_effect(){
		// Only enemy_soldier targets take damage. Other hits still end the shot.
		if(final_gb.tag=="enemy_soldier"){
			bullet_damage_value=bullet_manager.Instance.bullet_damage_capacity;
			final_gb.SendMessage ("damage_is",10000f);
		}
		Time.timeScale=1f;
		is_golden_bullet=false;
		gameObject.SendMessage("play_hit_sound");
		// Detaching the camera keeps it alive through Destroy if it is a child of this object.
		stop_cam_nullparent();
		if(zoom_panel!=null)
			zoom_panel.SetActive(true);  // setting this to true and activate it again the zoom panel
		Destroy (gameObject);
	}
	public void start_moving(){
		start_movement=true;
		gameObject.SendMessage("fade_out");  // to fade_out the bullet on the front end
		Time.timeScale=0.5f;
		start_cam_animation();   // to start the camera animation on the golden shot
	}
	public void start_cam_animation(){

		Animation anim=cam_object.GetComponent<Animation>();
		anim.CrossFade("cam_anim1",0.01f);
	}
	public void stop_cam_nullparent(){   // to stop the camera animation on the final part
		cam_object.transform.parent=null;
		Animation anim=cam_object.GetComponent<Animation>();

		anim.Stop();
		cam_object.SendMessage("start_backing", gameObject);
	}
	public void stop_all_enemies(){     // stopping enemies
		GameObject[] list_enemies=GameObject.FindGameObjectsWithTag("enemy_soldier");
	
		if(list_enemies.Length>0){
			foreach(GameObject each_enemy in list_enemies){
				if(each_enemy!=null){
                	each_enemy.SendMessage ("golden_shot_stop_navmesh_agent", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
