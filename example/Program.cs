// The start: plays the Unity player's part: builds the levels, hands the scripts clicks, keys and hits.
using System.Linq;
using UnityEngine;
using static UnityEngine.Object;

/// <summary>
/// Helpers that build the two levels and step the stub engine one tick at a time; Main runs a
/// scripted session and prints what each step left, and the tests reuse the same helpers.
/// </summary>
public static class Program {
	static Texture2D Blank() {
		Texture2D texture = new(128, 128);
		// Pixel i maps to column i % 128 and row i / 128, so i = 130 sets (2, 1); every call
		// returns a new texture, so no two sprites share pixels.
		for (int i = 0; i < 128 * 128; i++) texture.SetPixel(i % 128, i / 128, Color.white);
		return texture;
	}
	/// <summary>
	/// At 100 pixels per unit the 128-pixel sprite is 1.28 units wide, so the collider square from
	/// -0.64 to 0.64 covers exactly the sprite; a prefab still gets both components after leaving
	/// the scene, ready to be cloned.
	/// </summary>
	static GameObject Thing(string name, float x, float y, bool prefab = false) {
		GameObject thing = new(name);
		if (prefab) Destroy(thing); // a prefab stays out of the scene
		thing.transform.position = new(x, y, 0);
		thing.AddComponent<SpriteRenderer>().sprite = Sprite.Create(Blank(), new(0, 0, 128, 128), new(0.5f, 0.5f), 100);
		thing.AddComponent<PolygonCollider2D>().SetPath(0, [new(-0.64f, -0.64f), new(0.64f, -0.64f), new(0.64f, 0.64f), new(-0.64f, 0.64f)]);
		return thing;
	}

	/// <summary>
	/// LoadLevel empties the scene before calling this, so any other name, such as the Calibrate
	/// level the tests expect from the start screen, leaves an empty scene.
	/// </summary>
	public static void Build(string level) {
		if (level != "start" && level != "lvl1") return;
		// Camera.main finds the camera by this tag, and Click and State both go through it.
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		if (level == "start") {
			StartScreen screen = new GameObject("StartScreen").AddComponent<StartScreen>();
			screen.logo = Thing("Logo", 0, 2);
			screen.creditsBtn = Thing("CreditsButton", -3, -2);
			screen.calibrateBtn = Thing("CalibrateButton", 3, -2);
			screen.calibrateBtn.tag = "Calibrate";
			screen.creditScreenObject = Thing("creditScreen", 0, 0, true);
			return;
		}
		new GameObject("Wave").AddComponent<Animator>().gameObject.AddComponent<Wave>();
		RandomObjectManager manager = new GameObject("RandomObjectManager").AddComponent<RandomObjectManager>();
		// These are viewport fractions: with the camera at the origin on the stub's 800 by 600
		// screen, x 0.2 to 0.8 gives world -4 to 4 and y 0.1 to 0.4 gives -4 to -1.
		manager.leftSceenEdge = 0.2f;
		manager.rightSceenEdge = 0.8f;
		manager.bottomSceenEdge = 0.1f;
		manager.topSceenEdge = 0.4f;
		// Prefabs stay outside the scene; whatever the scripts spawn from them is named with
		// (Clone) added, which is how Main and the tests find it.
		GameObject building = Thing("Building", 0, 0, true), projectile = Thing("Projectile", 0, 0, true), retry = Thing("RetryOverlay", 0, 0, true);
		building.AddComponent<AudioSource>();
		building.AddComponent<ScreenPosition>();
		building.AddComponent<RandomSprite>().spriteOptions = [Blank(), Blank()];
		building.AddComponent<Building>();
		building.AddComponent<DestoyableSprite>();
		manager.obstaclePrefabs = [building];
		projectile.tag = "Projectile";
		projectile.AddComponent<Projectile>();
		projectile.AddComponent<Rigidbody2D>();
		retry.AddComponent<RetryScript>();
		// no * 12 - 18 puts player 1 at x -6 and player 2 at x 6, each cannon one unit above its
		// body.
		for (int no = 1; no <= 2; no++) {
			GameObject body = Thing("Player" + no, no * 12 - 18, -4);
			body.AddComponent<AudioSource>();
			Player player = body.AddComponent<Player>();
			player.playerNo = no;
			player.renders = [body.GetComponent<SpriteRenderer>()];
			player.explosion = body.AddComponent<ParticleSystem>();
			player.canonPos = Thing("canonPos" + no, no * 12 - 18, -3);
			player.reduction = 0.1f;
			player.projectileObject = projectile;
			player.retryOverlayObject = retry;
		}
	}

	/// <summary>
	/// Steps in 0.25 s ticks and rounds up, so 2.25 runs 9 ticks, 10.25 runs 41 and 0 runs none;
	/// quarters add up exactly in floating point.
	/// </summary>
	public static void Frames(float seconds) {
		for (float time = 0; time < seconds; time += 0.25f) PlayerLoop.Run(0.25f);
	}
	/// <summary>
	/// The key counts as down for exactly one tick, since each tick clears Input.down at its end.
	/// </summary>
	public static void Press(KeyCode key) {
		Input.down.Add(key);
		Frames(0.25f);
	}
	/// <summary>
	/// Stores the point in screen coordinates, as Input.mousePosition is in Unity, then presses the
	/// left button for one tick.
	/// </summary>
	public static void Click(Vector3 point) {
		Input.mousePosition = Camera.main.WorldToScreenPoint(point);
		Press(KeyCode.Mouse0);
	}
	public static void Click(string name) => Click(Find(name).transform.position);
	/// <summary>
	/// Hands the target's scripts a made-up collision with one contact point, without any physics
	/// step.
	/// </summary>
	public static void Strike(GameObject target, GameObject projectile, Vector3 point) => target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = projectile, contacts = [new() { point = point }] });
	public static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Unlike Find, this also returns inactive objects, in the order they were created.
	/// </summary>
	public static GameObject[] Named(string name) => FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name == name).ToArray();
	public static GameObject Shot(int no, float angle, float power) {
		Find("Player" + no).GetComponent<Player>().Attack(angle, power);
		// Last is the newest clone because the scene appends objects as they are made.
		return Named("Projectile(Clone)").Last();
	}
	/// <summary>
	/// Level name, then whichever of the four start-screen objects are active, then whether the
	/// camera background is white; without a camera the comparison gives False.
	/// </summary>
	public static string State() => string.Join(" ", new[] { "Logo", "CreditsButton", "CalibrateButton", "creditScreen(Clone)" }.Where(name => Find(name) != null).Prepend(Application.loadedLevelName).Append("white " + (Camera.main?.backgroundColor == Color.white)));
	static void Say(params object[] parts) => Debug.Log(string.Join(" ", parts));

	public static void Main() {
		Application.levelLoader = Build;
		Application.LoadLevel("start");
		Click("CreditsButton");
		Say("credits:", State());
		// The credits screen clone sits at the origin.
		Click(Vector3.zero);
		Say("closed:", State());
		// A point no object covers.
		Click(new Vector3(6, 4, 0));
		Say("empty click:", State());
		Click("Logo");
		Frames(0.25f);
		foreach (GameObject o in Named("Building(Clone)")) Say("obstacle:", o.transform.position, o.transform.eulerAngles.z, o.GetComponent<SpriteRenderer>().sprite.rect, o.GetComponent<PolygonCollider2D>().GetPath(0).Length);
		GameObject obstacle = Named("Building(Clone)")[0], player1 = Find("Player1"), shot = Shot(1, 45, 100);
		Find("Wave").GetComponent<Wave>().Animate(0.5f);
		Say("wave:", Find("Wave").GetComponent<Animator>().GetFloat("input"));
		Say("shot:", shot.transform.position, shot.GetComponent<Rigidbody2D>().velocity);
		// Half a unit right of the obstacle's centre, inside its 0.64 half-width.
		Strike(obstacle, shot, obstacle.transform.position + new Vector3(0.5f, 0, 0));
		Say("crater: outline", obstacle.GetComponent<PolygonCollider2D>().GetPath(0).Length, "shots", Named("Projectile(Clone)").Length, "sound", obstacle.GetComponent<AudioSource>().isPlaying);
		// A player's own shot; the tests expect the player to stay shown.
		Strike(player1, Shot(1, 45, 100), player1.transform.position);
		Say("own shot: shown", player1.renderer.enabled);
		Strike(player1, Shot(2, 135, 100), player1.transform.position);
		Say("hit: shown", player1.renderer.enabled, "exploding", player1.GetComponent<ParticleSystem>().isPlaying);
		// Nine ticks; the tests expect the retry overlay at the origin and playing false by then.
		Frames(2.25f);
		Say("2 s later: retry", Find("RetryOverlay(Clone)").transform.position, "playing", GameManager.playing, "player 2 shown", Find("Player2").renderer.enabled);
		Shot(2, 90, 10);
		// The tests expect a shot to outlast 10 s and be gone after 10.25 s.
		Frames(10.25f);
		Say("shots 10 s later:", Named("Projectile(Clone)").Length);
		Click(Vector3.zero);
		Say("retry: player 1 shown", Find("Player1").renderer.enabled);
		Find("RandomObjectManager").SendMessage("OnDrawGizmosSelected", null);
		Say("spawn area:", string.Join(" ", Gizmos.lines));
		Application.LoadLevel("start");
		Click("CalibrateButton");
		Say("calibrate:", State());
		Application.LoadLevel("start");
		Press(KeyCode.Escape);
		Say("quit asked:", Application.quitRequested);
	}
}
