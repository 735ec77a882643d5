using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flips the button's Image between its on and off sprites.
/// </summary>
public class sprite_swapper : MonoBehaviour {

	public Sprite on_sprite;
	public Sprite off_sprite;

	public void sprite_swap(){
		Image image = GetComponent<Image>();
		image.sprite = image.sprite == on_sprite ? off_sprite : on_sprite;
	}
	public void sprite_swap2(){
		sprite_swap();
	}
}
