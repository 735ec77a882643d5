/*
 * Each of the six public methods passes its own clip to play. play checks the mute flag on every
 * call and swaps the clip into the one AudioSource of this object, so each new sound replaces the
 * clip set before it.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds on this object's AudioSource, none while the sound is muted.
/// </summary>
public class sound_manager : MonoBehaviour {

	public AudioClip click_sound;
	public AudioClip zombie_die_sound;
	public AudioClip attack_sound;
	public AudioClip golden_shot_sound;
	public AudioClip chicken_dead_sound;
	public AudioClip hit_sound;

	public void Click(){
		play(click_sound);
	}
	public void play_zombie_die(){
		play(zombie_die_sound);
	}
	public void play_attack_sound(){
		play(attack_sound);
	}
	public void play_golden_shot(){
		play(golden_shot_sound);
	}
	public void play_chicken_dead(){
		play(chicken_dead_sound);
	}
	public void play_hit_sound(){
		play(hit_sound);
	}

	void play(AudioClip clip){
		if(!GameManager1.isSoundMute){
			AudioSource source = GetComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}
	}
}
