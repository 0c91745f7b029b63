/*
 * Fires projectiles and reacts to being hit. Attack stamps each shot with this player as its
 * parent, and the collision handler checks that so a player's own shots never explode it. A hit
 * from another player's shot hides all renderers and plays the sound and particles once. After two
 * seconds it spawns the retry overlay and stops play through GameManager.playing.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	public GameObject projectileObject;
	public GameObject canonPos;
	public ParticleSystem explosion;
	public int playerNo;
	public SpriteRenderer[] renders;
	public GameObject retryOverlayObject;
	public float reduction;
	// Use this for initialization
	void Start () {
	
	}

	public void Attack(float angle, float power) {
		GameObject projectileInstance = (GameObject)Instantiate(projectileObject, canonPos.transform.position, Quaternion.identity);
		projectileInstance.GetComponent<Projectile> ().parent = gameObject;
		// The angle is in degrees counterclockwise from right, so 90 fires straight up; the speed
		// is power times reduction.
		Vector3 dir = Quaternion.Euler (0, 0,angle) * Vector3.right;
		projectileInstance.GetComponent<Rigidbody2D> ().velocity = dir * (power*reduction);
	}
	
	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag == "Projectile") {
			
			if (col.gameObject.GetComponent<Projectile>().parent != gameObject){
				if (!explosion.isPlaying) {
					audio.Play ();
					explosion.Play ();
				}
			
			
				foreach(SpriteRenderer sr in renders){
					sr.enabled = false;
				}
			
				Destroy(col.gameObject);
				StartCoroutine ("explosionFinished",explosion);
			}
		}
	}
	
	IEnumerator explosionFinished(ParticleSystem ani) {
		yield return new WaitForSeconds(2);
		GameObject retryOverlay = (GameObject)Instantiate(retryOverlayObject, transform.position, Quaternion.identity);
		retryOverlay.transform.position = Vector3.zero;
		GameManager.playing = false;
		
	}
}
