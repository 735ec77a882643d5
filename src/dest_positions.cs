using UnityEngine;

/// <summary>
/// The points enemy_controller walks and runs to.
/// </summary>
public class dest_positions : MonoBehaviour {
	public Transform[] dest_pos;
}
