/*
 * Removes its game object 3.2 seconds after it starts.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy (this.gameObject, 3.2f);
	}
}
