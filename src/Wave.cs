/*
 * Forwards a value to the Animator's float parameter named input.
 */
using UnityEngine;

public class Wave : MonoBehaviour {

	public void Animate(float input){
		GetComponent<Animator> ().SetFloat ("input", input);
	}
}
