using UnityEngine;

public class Building : MonoBehaviour {


	
	void Start () {
		if (Random.Range (0, 100) > 50) {
			transform.RotateAround (Vector3.zero, new Vector3(0,0,1), Random.Range(-20,20));
		}
	}
    
    // Update is called once per frame
    void Update () {
       
	}
	
}
