using UnityEngine;

/// <summary>
/// Channel of the in-game sound effects. The win screen mutes it.
/// </summary>
public class Immortal : MonoBehaviour {
	public static Immortal instance;
	private AudioSource audioSource;

	void Awake () {
		instance = this;
		audioSource = gameObject.AddComponent<AudioSource> ();
	}

	public void MuteSound () {
		audioSource.mute = true;
	}
}
