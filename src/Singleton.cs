using UnityEngine;

/// <summary>
/// Keeps the scene's one T in mInstance, set in Awake.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	protected static T mInstance;

	void Awake(){
		mInstance = this as T;
	}
}
