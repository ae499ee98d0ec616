using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level-lost screen. BackMap leaves it for the map scene.
/// </summary>
public class GameLost : MonoBehaviour {
	public static GameLost intance;

	void Awake () {
		intance = this;
	}

	public void BackMap () {
		SceneManager.LoadScene ("Map");
	}
}
