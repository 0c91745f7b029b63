// The game's shared state.
using UnityEngine;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// This is static, so it keeps its value through a level load that clears the scene.
	/// </summary>
	public static bool playing = true;
}
