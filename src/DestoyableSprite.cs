/*
 * Turns a sprite into destructible terrain by mapping projectile contacts from world space to
 * texture pixels, clearing a roughly circular hole in a copy of the texture, and rebuilding the
 * collider outline from the remaining opaque pixels. Start must run first, since it caches the
 * renderer, collider and texture that the other methods read. Each hit replaces the sprite, so
 * internalTexture holds the latest damaged copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestoyableSprite : MonoBehaviour {
	public Texture2D internalTexture;
	public SpriteRenderer sr;
	public PolygonCollider2D pc;
	public float scaling = 100;
	public float delta = 0.1f;
	public float randomDmgRange = 10;

	void Start() {

		sr = gameObject.GetComponent<SpriteRenderer>();
		pc = gameObject.GetComponent<PolygonCollider2D>();
		
		internalTexture = sr.sprite.texture;
		
		GenerateColliderPath();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Maps a pixel to local units around the texture centre: with width 128 and scaling 100, pixel
	/// x 114 gives (114-64)/100 = 0.5.
	/// </summary>
	private Vector2 pixelToLocalCoordinate(Vector2 pixelCoord) {
		float x = (pixelCoord.x - internalTexture.width / 2)/scaling; 
		float y = (pixelCoord.y - internalTexture.height / 2)/scaling; 
		return new Vector2(x,y);
	}
	/// <summary>
	/// Inverse of pixelToLocalCoordinate, which works because TakeDmg creates the sprite with its
	/// pivot at the centre.
	/// </summary>
	private Vector2 localCoordinateToPixel(Vector3 localCoord) {
		float x = (localCoord.x*scaling + internalTexture.width / 2); 
		float y = (localCoord.y*scaling + internalTexture.height / 2); 
		return new Vector2 (x, y);
	}
	private void GenerateColliderPath(){
		List<Vector2> pathpoints = new List<Vector2> ();
		
		List<xcoord> xcoords = new List<xcoord> ();
		
		// Records the first and last pixel with any alpha in each row; lx stays -1 when a row has
		// fewer than two such pixels.
		for (int y = 0; y < internalTexture.height; y++) {
			int fp = -1;
			int lp = -1;
			for (int x = 0; x < internalTexture.width; x++) {
				
				
				Color c = internalTexture.GetPixel (x, y);
				if (c.a > 0) {
					if (fp == -1)
						fp = x;
					else
						lp = x;
				}
			}
			xcoord c_x = new xcoord ();
			c_x.fx = fp;
			c_x.lx = lp;
			xcoords.Add (c_x);
		}
		
		
		float last = -1;
		// Walks the left edge from bottom to top, adding a point only when fx differs from the
		// last kept row, or at the top row, so straight runs collapse.
		for (int i = 0; i < xcoords.Count; i++) {
			if (xcoords[i].lx - xcoords[i].fx > 5) { // ignores small changes
				if (xcoords[i].fx != last || i == xcoords.Count -1){
					pathpoints.Add(pixelToLocalCoordinate(new Vector2(xcoords[i].fx, i)));
					last = xcoords[i].fx;
				}
				
				
			}
		}
		last = -1;
		// Walks the right edge from the top back down so both walks join into one closed outline;
		// row 0 is not visited.
		for (int i = xcoords.Count-1; i > 0; i--) {
			if (xcoords[i].lx - xcoords[i].fx > 5) { // ignores small changes
				if (xcoords[i].lx != last || i == 1){
					pathpoints.Add(pixelToLocalCoordinate(new Vector2(xcoords[i].lx, i)));
					last = xcoords[i].lx;
				}
				
				
			}
		}
		pc.SetPath(0, pathpoints.ToArray());
		
		
		
	}
	
	void OnCollisionEnter2D (Collision2D coll) {
		if(coll.gameObject.tag == "Projectile") {
			Debug.Log("Hit");
			// Every contact carves a hole, and because Destroy takes effect at the end of the
			// frame the loop still sees all contacts.
			foreach (ContactPoint2D contact in coll.contacts) {
				Vector3 p = transform.InverseTransformPoint(contact.point);
				Debug.Log(p);
				Destroy(coll.gameObject);
				
				TakeDmg(localCoordinateToPixel(p));
			}
		}
	}
	
	public Texture2D CopyTexture2D(Texture2D copiedTexture, float dx, float dy, float radius) {
        dy = Mathf.Clamp(dy, 0, copiedTexture.height);
		dx = Mathf.Clamp(dx, 0, copiedTexture.width);
		Texture2D texture = new Texture2D(copiedTexture.width, copiedTexture.height);
		
		texture.filterMode = FilterMode.Point;
		texture.wrapMode = TextureWrapMode.Clamp;	
		
		
        for (int y = 0; y < texture.height; y++) {
            // The radius is re-rolled for each row, between radius and radius plus randomDmgRange,
            // which gives the hole a ragged edge.
            float adjustedRadius = Random.Range(radius, radius + randomDmgRange);
			for (int x = 0; x < texture.width; x++) {				
				// Assign pixel
                if ((x-dx)*(x-dx) + (y-dy)*(y-dy) < adjustedRadius*adjustedRadius)
					texture.SetPixel(x, y, Color.clear);
				else 
					texture.SetPixel(x, y, copiedTexture.GetPixel(x,y));

			}	
		}
		
		texture.Apply();
		return texture;
	}
	public void TakeDmg(Vector2 coord){
		internalTexture = CopyTexture2D(sr.sprite.texture, coord.x, coord.y, 40f);
		sr.sprite = Sprite.Create(internalTexture, sr.sprite.rect, new Vector2(0.5f, 0.5f), 100.0f);
		GenerateColliderPath();
		gameObject.GetComponent<AudioSource> ().Play();
	}


	struct xcoord{
		public float fx,lx;
	};
}
