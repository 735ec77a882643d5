/*
 * Writes GameManager.soldier_killed into the assigned Text when update_soldier_killed is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameGUI : MonoBehaviour {

	// 0 while playing.
	public int Mode;
	public Text soldier_killed_text;

	public void update_soldier_killed(){
		soldier_killed_text.text = GameManager.soldier_killed.ToString();
	}
}
