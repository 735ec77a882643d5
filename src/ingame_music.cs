/*
 * Puts the track with that index on the AudioSource, and plays it unless music is muted.
 */
using UnityEngine;

public class ingame_music : MonoBehaviour {

	public AudioClip[] tracks;

	public void change_music(int track_no){
		AudioSource source = GetComponent<AudioSource>();
		source.clip = tracks[track_no];
		if(!GameManager1.isMusicMute){
			source.Play();
		}
	}
}
