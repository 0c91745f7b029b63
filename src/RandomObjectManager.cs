/*
 * Scatters howManyObjects randomly chosen obstacle prefabs across a rectangle given in viewport
 * coordinates, where 0 to 1 spans the camera view. It does not move the objects itself. It writes
 * a random point to each instance's ScreenPosition, which then places the object every frame. The
 * edges are also drawn as a gizmo outline when the object is selected in the editor.
 */
using UnityEngine;

public class RandomObjectManager : MonoBehaviour {

	public float leftSceenEdge,rightSceenEdge,topSceenEdge,bottomSceenEdge;
	public GameObject[] obstaclePrefabs;
	public int howManyObjects = 5;
	public bool drawRect = true;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < howManyObjects; i++) {
			// Integer Random.Range excludes its maximum, so every prefab can be picked; the array
			// must be non-empty and each prefab needs a ScreenPosition.
			GameObject instance = (GameObject) Instantiate(obstaclePrefabs[Random.Range(0,obstaclePrefabs.Length)]);
			ScreenPosition pos = instance.GetComponent<ScreenPosition>();
			pos.screenPostion = new Vector2(Random.Range(leftSceenEdge, rightSceenEdge),Random.Range(bottomSceenEdge, topSceenEdge));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnDrawGizmosSelected () {
		Vector3 backLeft = Camera.main.ViewportToWorldPoint(new Vector3(leftSceenEdge,bottomSceenEdge, 0));
		Vector3 frontLeft = Camera.main.ViewportToWorldPoint(new Vector3(leftSceenEdge,topSceenEdge, 0));
		Gizmos.DrawLine(backLeft,frontLeft);
		
		Vector3 backRight = Camera.main.ViewportToWorldPoint(new Vector3(rightSceenEdge,bottomSceenEdge, 0));
		Vector3 frontRight = Camera.main.ViewportToWorldPoint(new Vector3(rightSceenEdge,topSceenEdge, 0));
		Gizmos.DrawLine(backRight,frontRight);
		
		Vector3 left = Camera.main.ViewportToWorldPoint(new Vector3(leftSceenEdge,topSceenEdge, 0));
		Vector3 right = Camera.main.ViewportToWorldPoint(new Vector3(rightSceenEdge,topSceenEdge, 0));
		Gizmos.DrawLine(left,right);
		
		Vector3 backleft = Camera.main.ViewportToWorldPoint(new Vector3(leftSceenEdge,bottomSceenEdge, 0));
		Vector3 backright = Camera.main.ViewportToWorldPoint(new Vector3(rightSceenEdge,bottomSceenEdge, 0));
		Gizmos.DrawLine(backleft,backright);
	}
}
