// Stand-in for the weapon-system asset's bullet component, which can't be had here: it holds the
// bullet's damage (the field stands in the base, since a class can't hold a member of its own name).
using UnityEngine;

public class DamageBase : MonoBehaviour {
	public int Damage;
}
