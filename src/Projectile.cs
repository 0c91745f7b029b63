/*
 * Carries the firing player in parent and destroys itself ten seconds after starting.
 */
using UnityEngine;
using System.Collections;

public class Projectile : MonoBehaviour {
	
	// Use this for initialization
	public GameObject parent;
	void Start () {
		StartCoroutine( DestroyMe () );
	}
	
	IEnumerator DestroyMe() {
		yield return new WaitForSeconds(10);
		Destroy (gameObject);
	}
	
}
