using UnityEngine;

public class Building : MonoBehaviour {


	
	void Start () {
		// Range(0, 100) yields 0 to 99, so only 51 to 99 pass: a 49% chance.
		if (Random.Range (0, 100) > 50) {
			// Turns by a whole degree from -20 to 19 around the world origin, not the building's
			// own pivot, so its position shifts too.
			transform.RotateAround (Vector3.zero, Vector3.forward, Random.Range(-20,20));
		}
	}
    
    // Update is called once per frame
    void Update () {
       
	}
	
}
