// One test a job, each opening its level as the program does.
using UnityEngine;
using Xunit;
using static Program;

/// <summary>
/// xUnit makes a new instance for each test, so the constructor sets the level loader before every
/// test.
/// </summary>
public class Tests {
	public Tests() => Application.levelLoader = Build;
	/// <summary>
	/// One tick after loading lets the level's scripts run before a test looks.
	/// </summary>
	static GameObject Lvl1() {
		Application.LoadLevel("lvl1");
		Frames(0.25f);
		return Find("Player1");
	}

	[Fact]
	public void StartScreenButtons() {
		Application.LoadLevel("start");
		Click("CreditsButton");
		Assert.Equal("start creditScreen(Clone) white True", State());
		Click("creditScreen(Clone)");
		Click(new Vector3(6, 4, 0));
		Assert.Equal("start Logo CreditsButton CalibrateButton white False", State());
		// Quitting only raises a flag in the stub, so the session goes on; the calibrate click
		// then loads a level named Calibrate, which Build leaves empty.
		Press(KeyCode.Escape);
		Click("CalibrateButton");
		Assert.Equal("Calibrate True", Application.loadedLevelName + " " + Application.quitRequested);
		Application.LoadLevel("start");
		Click("Logo");
		Assert.Equal("lvl1", Application.loadedLevelName);
	}

	[Fact]
	public void Level1ObstaclesWaveAndCrater() {
		Lvl1();
		RandomObjectManager m = Find("RandomObjectManager").GetComponent<RandomObjectManager>();
		// The spawn rectangle in world units; with the edges Build sets it runs from (-4, -4) to
		// (4, -1).
		Vector3 min = Camera.main.ViewportToWorldPoint(new(m.leftSceenEdge, m.bottomSceenEdge, 0)), max = Camera.main.ViewportToWorldPoint(new(m.rightSceenEdge, m.topSceenEdge, 0));
		Assert.Equal(m.howManyObjects, Named("Building(Clone)").Length);
		foreach (GameObject o in Named("Building(Clone)")) {
			Vector3 p = o.transform.position;
			Sprite sprite = o.GetComponent<SpriteRenderer>().sprite;
			Assert.True(min.x <= p.x && p.x <= max.x && min.y <= p.y && p.y <= max.y && sprite.rect.width == 128);
			Assert.Contains(sprite.texture, o.GetComponent<RandomSprite>().spriteOptions);
			// The expected outline is no longer the square Thing set: the right and top edges sit
			// at 0.63.
			Assert.Equal<Vector2>([new(-0.64f, -0.64f), new(-0.64f, 0.63f), new(0.63f, 0.63f), new(0.63f, -0.63f)], o.GetComponent<PolygonCollider2D>().GetPath(0));
		}
		Find("Wave").GetComponent<Wave>().Animate(0.7f);
		Assert.Equal(0.7f, Find("Wave").GetComponent<Animator>().GetFloat("input"));
		Gizmos.lines.Clear();
		m.gameObject.SendMessage("OnDrawGizmosSelected", null);
		// The four edges of the min-max rectangle, each as a pair of endpoints.
		Assert.Equal([min, min with { y = max.y }, max with { y = min.y }, max, min with { y = max.y }, max, min, max with { y = min.y }], Gizmos.lines);
		GameObject obstacle = Named("Building(Clone)")[0];
		// hit is the contact in texture pixels from the sprite centre: for an obstacle not turned,
		// 0.5 units right gives (50, 0).
		Vector3 point = obstacle.transform.position + new Vector3(0.5f, 0, 0), hit = obstacle.transform.InverseTransformPoint(point) * 100;
		Strike(obstacle, Shot(1, 45, 100), point);
		for (int i = 0; i < 128 * 128; i++) {
			// Pixels are shifted by 64 to the centre; closer than 40 pixels (1600 squared) must be
			// clear, farther than 50 (2500) stay opaque, and the band between is not checked.
			// Pixel (114, 64) with hit (50, 0) has distance 0, so it must be clear.
			float x = i % 128 - 64 - hit.x, y = i / 128 - 64 - hit.y, distance = x * x + y * y;
			if (distance < 1600 || distance > 2500) Assert.Equal(distance < 1600 ? 0 : 1, obstacle.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(i % 128, i / 128).a);
		}
		Assert.True(obstacle.GetComponent<PolygonCollider2D>().GetPath(0).Length > 4 && Named("Projectile(Clone)").Length == 0 && obstacle.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ShotFliesFromTheCannonThenExpires() {
		Player player = Lvl1().GetComponent<Player>();
		GameObject shot = Shot(1, 60, 50);
		Assert.True(shot.transform.position == player.canonPos.transform.position && shot.GetComponent<Projectile>().parent == player.gameObject);
		// 60 degrees at power 50 times 0.1 gives speed 5, about (2.5, 4.33).
		Assert.Equal<Vector2>(Quaternion.Euler(0, 0, 60) * Vector3.right * (50 * player.reduction), shot.GetComponent<Rigidbody2D>().velocity);
		// 40 ticks keep the shot and one more removes it, so it expires after 10 s and by 10.25 s.
		Frames(10);
		Assert.Single(Named("Projectile(Clone)"));
		Frames(0.25f);
		Assert.Empty(Named("Projectile(Clone)"));
	}

	[Fact]
	public void StruckPlayerExplodesThenRetryReloads() {
		GameObject player1 = Lvl1(), player2 = Find("Player2"), own = Shot(1, 45, 100);
		Strike(player1, own, player1.transform.position);
		Assert.True(player1.renderer.enabled);
		Strike(player1, Shot(2, 135, 100), player1.transform.position);
		Assert.True(player1.GetComponent<ParticleSystem>().isPlaying && player1.GetComponent<AudioSource>().isPlaying && !player1.renderer.enabled);
		// Only player 2's shot is removed by the hit.
		Assert.Equal([own], Named("Projectile(Clone)"));
		Frames(2.25f);
		GameObject overlay = Find("RetryOverlay(Clone)");
		Assert.True(overlay.transform.position == Vector3.zero && !GameManager.playing && overlay.renderer.enabled && !player2.renderer.enabled);
		// A click away from the overlay leaves the same overlay in place; clicking the overlay
		// itself reloads the level.
		Click(player2.transform.position);
		Assert.Same(overlay, Find("RetryOverlay(Clone)"));
		Click(Vector3.zero);
		Assert.True(Find("RetryOverlay(Clone)") == null && Find("Player2").renderer.enabled);
	}
}
