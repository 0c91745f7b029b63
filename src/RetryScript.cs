/*
 * Hides every renderer except the retry overlay clone's own, then reloads lvl1 when a click's
 * point raycast hits this object's collider.
 */
using UnityEngine;

public class RetryScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		foreach(GameObject go in FindObjectsOfType(typeof(GameObject))) {
			if(go.renderer != null && !go.name.Equals("RetryOverlay(Clone)")) {
				go.renderer.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Mouse0)){
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
			if (hit.collider!= null && hit.collider.gameObject == gameObject){
				Application.LoadLevel("lvl1");
			}
		}
	}
}
