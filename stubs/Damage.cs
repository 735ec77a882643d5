// Stand-in for the weapon-system asset's bullet component, which can't be had here: the player's
// bullet, spent by Active() when it makes a kill.
using UnityEngine;

public class Damage : DamageBase {
	public void Active(){
		Destroy(gameObject);
	}
}
