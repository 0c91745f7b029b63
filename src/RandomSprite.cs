using UnityEngine;

public class RandomSprite : MonoBehaviour {

	// Use this for initialization
	private SpriteRenderer sr;
	public Texture2D[] spriteOptions;
	void Start () {
		sr = gameObject.GetComponent<SpriteRenderer>();
		// Cuts a fixed 128x128 rect from the texture origin, so each option must be at least that
		// size.
		sr.sprite = Sprite.Create(spriteOptions[Random.Range(0, spriteOptions.Length)],new Rect(0f,0f,128f,128f), new Vector2(0.5f, 0.5f), 100.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
