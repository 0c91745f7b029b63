// A plain stand-in for the Unity engine: the members the scripts and the example call; no rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;
	public static Object Instantiate(Object original, Vector3? position = null, Quaternion rotation = default) {
		GameObject prefab = (GameObject)original, clone = new(prefab.name + "(Clone)") { tag = prefab.tag };
		clone.components.Clear();
		foreach (Component c in prefab.components) clone.Add((Component)c.MemberwiseClone());
		if (position is Vector3 at) {
			clone.transform.position = at;
			clone.transform.eulerAngles = new(0, 0, rotation.angle);
		}
		return clone;
	}
	/// <summary>
	/// Removes the object at once, whereas Unity destroys at the end of the frame; a component
	/// passed here is not a GameObject, so nothing is removed, while Unity would destroy that
	/// component.
	/// </summary>
	public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);
	public static Object[] FindObjectsOfType(Type type) => GameObject.scene.FindAll(type.IsInstanceOfType).ToArray();
}

public class GameObject : Object {
	internal static List<GameObject> scene = [];
	internal List<Component> components = [];
	public string tag = "Untagged";
	public bool activeSelf = true;
	public GameObject(string name) { this.name = name; AddComponent<Transform>(); scene.Add(this); }
	public Transform transform => GetComponent<Transform>();
	public Renderer renderer => GetComponent<Renderer>();
	public static GameObject Find(string name) => scene.Find(g => g.activeSelf && g.name == name);
	public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
	public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
	internal Component Add(Component c) { c.gameObject = this; components.Add(c); return c; }
	public void SetActive(bool value) => activeSelf = value;
	public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));
}

public class Component : Object {
	public GameObject gameObject;
	public new string name => gameObject.name;
	public string tag => gameObject.tag;
	public Transform transform => gameObject.transform;
	public AudioSource audio => GetComponent<AudioSource>();
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
	internal bool live => gameObject.activeSelf && GameObject.scene.Contains(gameObject);
	internal object Call(string methodName, params object[] args) {
		MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
	}
	public void StartCoroutine(IEnumerator routine) {
		// Only WaitForSeconds delays a step; any other yielded value makes the next step due at
		// once, while Unity waits at least a frame.
		if (routine.MoveNext()) PlayerLoop.waiting[() => { if (live) StartCoroutine(routine); }] = PlayerLoop.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
	}
	public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Call(methodName, value));
}

public class WaitForSeconds(float seconds) {
	internal float seconds = seconds;
}

public static class PlayerLoop {
	internal static float time;
	internal static Dictionary<Action, float> waiting = new();
	static HashSet<MonoBehaviour> started = [];
	static List<MonoBehaviour> Scripts() => GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live).ToList();
	public static void Run(float seconds) {
		time += seconds;
		while (Scripts().Find(b => !started.Contains(b)) is MonoBehaviour fresh) {
			started.Add(fresh);
			fresh.Call("Start");
		}
		foreach (MonoBehaviour b in Scripts()) if (b.live) b.Call("Update");
		foreach (Action resume in waiting.Keys.Where(r => waiting[r] <= time).ToList()) {
			waiting.Remove(resume);
			resume();
		}
		Input.down.Clear();
	}
}

public class Transform : Component {
	public Vector3 position, eulerAngles;
	/// <summary>
	/// Always turns about z and ignores axis, unlike Unity.
	/// </summary>
	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		position = point + Quaternion.Euler(0, 0, angle) * (position - point);
		eulerAngles.z += angle;
	}
	public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Euler(0, 0, -eulerAngles.z) * (point - position);
}

public record struct Vector2(float x, float y) { public static Vector2 zero => new(); }

public record struct Vector3(float x, float y, float z) {
	public static Vector3 zero => new();
	public static Vector3 right => new(1, 0, 0);
	public static Vector3 forward => new(0, 0, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public record struct Quaternion(float angle) { // a turn about z
	public static Quaternion identity => new();
	/// <summary>
	/// Keeps only z; Unity also turns about x and y.
	/// </summary>
	public static Quaternion Euler(float x, float y, float z) => new(z);
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float r = q.angle * MathF.PI / 180, cos = MathF.Cos(r), sin = MathF.Sin(r);
		return new(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
	}
}

public static class Random {
	public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }

public record struct Color(float r, float g, float b, float a) {
	public static Color white => new(1, 1, 1, 1);
	public static Color clear => new();
}

public enum FilterMode { Point }
public enum TextureWrapMode { Clamp }

public class Texture2D(int width, int height) {
	public int width = width, height = height;
	public FilterMode filterMode;
	public TextureWrapMode wrapMode;
	Color[] pixels = new Color[width * height];
	public Color GetPixel(int x, int y) => pixels[y * width + x];
	public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
	public void Apply() { } // nothing to upload: there is no GPU
}

public record struct Rect(float x, float y, float width, float height);

public class Sprite {
	public Texture2D texture;
	public Rect rect;
	/// <summary>
	/// Pivot and pixelsPerUnit are ignored, unlike Unity, which uses them to place and scale the
	/// sprite.
	/// </summary>
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new() { texture = texture, rect = rect };
}

public class Renderer : Component { public bool enabled = true; }
public class SpriteRenderer : Renderer { public Sprite sprite; }
public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; }
public class ParticleSystem : Component { public bool isPlaying; public void Play() => isPlaying = true; }
public class Animator : Component {
	Dictionary<string, float> floats = new();
	public void SetFloat(string name, float value) => floats[name] = value;
	public float GetFloat(string name) => floats[name];
}
public class Rigidbody2D : Component { public Vector2 velocity; }

public class Collider2D : Component { }
public class PolygonCollider2D : Collider2D {
	Vector2[] path = [];
	public Vector2[] GetPath(int index) => [.. path];
	public void SetPath(int index, Vector2[] points) => path = points;
	public bool OverlapPoint(Vector2 point) {
		Vector3 p = transform.InverseTransformPoint(point);
		bool inside = false;
		for (int i = 0, j = path.Length - 1; i < path.Length; j = i++) {
			if ((path[i].y > p.y) != (path[j].y > p.y) && p.x < path[j].x + (p.y - path[j].y) * (path[i].x - path[j].x) / (path[i].y - path[j].y)) inside = !inside;
		}
		return inside;
	}
}
public class Collision2D { public GameObject gameObject; public ContactPoint2D[] contacts; }
public struct ContactPoint2D { public Vector2 point; }
public struct RaycastHit2D { public Collider2D collider; }
public static class Physics2D {
	/// <summary>
	/// Ignores direction and returns the collider of the last active object containing origin,
	/// where Unity casts a ray along direction.
	/// </summary>
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
		GameObject hit = GameObject.scene.FindLast(g => g.activeSelf && g.GetComponent<PolygonCollider2D>()?.OverlapPoint(origin) == true);
		return new() { collider = hit?.GetComponent<PolygonCollider2D>() };
	}
}

/// <summary>
/// A fixed 800 by 600 screen at 60 pixels per unit, ignoring camera size and rotation, unlike
/// Unity.
/// </summary>
public class Camera : Component {
	static Vector3 screen = new(800, 600, 0);
	public Color backgroundColor;
	public static Camera main => GameObject.scene.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();
	public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new(v.x * screen.x, v.y * screen.y, 0));
	public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + (s - screen * 0.5f) * (1 / 60f);
	public Vector3 WorldToScreenPoint(Vector3 w) => (w - transform.position) * 60 + screen * 0.5f;
}

public enum KeyCode { Escape, Mouse0 }
public static class Input {
	public static Vector3 mousePosition;
	public static List<KeyCode> down = [];
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
}

public static class Application {
	public static Action<string> levelLoader;
	public static string loadedLevelName;
	public static bool quitRequested;
	public static void LoadLevel(string name) {
		GameObject.scene.Clear();
		levelLoader(loadedLevelName = name);
	}
	public static void Quit() => quitRequested = true;
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Gizmos {
	public static List<Vector3> lines = [];
	/// <summary>
	/// Records the endpoints instead of drawing anything.
	/// </summary>
	public static void DrawLine(Vector3 from, Vector3 to) => lines.AddRange([from, to]);
}
