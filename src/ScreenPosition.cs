/*
 * Each frame moves the object to viewport point screenPostion, in world space at z 0.
 */
using UnityEngine;

public class ScreenPosition : MonoBehaviour {
	public Vector2 screenPostion;
	// Use this for initialization
	void Start () {
		
	}
	public void Update(){
		Vector3 pos= Camera.main.ViewportToWorldPoint(new Vector3(screenPostion.x, screenPostion.y, 0));
		pos.z = 0f;
		transform.position = pos;
	}
}
