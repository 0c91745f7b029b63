/*
 * Handles start-menu clicks. A zero-direction 2D raycast at the cursor finds the collider under
 * it, and that collider's name or tag picks the action. Logo loads lvl1 and Calibrate loads its
 * scene. CreditsButton spawns the credit screen and hides the menu objects, and clicking the
 * spawned clone restores them along with the saved background colour. Escape quits.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour {

	// Use this for initialization
	public GameObject creditScreenObject;
	public GameObject creditsBtn;
	public GameObject calibrateBtn;
	public GameObject logo;
	private Color bg;
	void Start () {
		// Saved so that closing the credits can restore the colour after it was set to white.
		bg = Camera.main.backgroundColor;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (hit.collider != null)
				Debug.Log(hit.collider.tag);
			if (hit.collider!= null && hit.collider.name.Equals("Logo")){
				Application.LoadLevel("lvl1");
			} else if (hit.collider!= null && hit.collider.name.Equals("CreditsButton")){
				GameObject creditScreen = (GameObject)Instantiate(creditScreenObject, transform.position, Quaternion.identity);
				creditScreen.transform.position = Vector3.zero;
				logo.SetActive(false);
				creditsBtn.SetActive(false);
				calibrateBtn.SetActive(false);
				Camera.main.backgroundColor = Color.white;
			} else if (hit.collider!= null && hit.collider.tag == "Calibrate") {
				Application.LoadLevel ("Calibrate");
			} else if (hit.collider!= null && hit.collider.name.Equals("creditScreen(Clone)")){
				Destroy(hit.collider.gameObject);
				logo.SetActive(true);
				creditsBtn.SetActive(true);
				calibrateBtn.SetActive(true);
				Camera.main.backgroundColor = bg;

			}
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
