using UnityEngine;

/// <summary>
/// Puts the golden shot's camera back where it stood when the shot began.
/// </summary>
public class cam_backing : MonoBehaviour {

	private Vector3 start_position;

	void Start () {
		start_position = transform.position;
	}

	public void start_backing(GameObject bullet){
		transform.position = start_position;
	}
}
