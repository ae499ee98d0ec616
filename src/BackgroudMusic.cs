using UnityEngine;

/// <summary>
/// Plays the background music in a loop. The win screen pauses it.
/// </summary>
public class BackgroudMusic : MonoBehaviour {
	public static BackgroudMusic Intance;
	private AudioSource audioSource;

	void Awake () {
		Intance = this;
		audioSource = gameObject.AddComponent<AudioSource> ();
		audioSource.clip = Resources.Load<AudioClip> ("Music/background");
		audioSource.loop = true;
		audioSource.Play ();
	}

	public void PauseMusic () {
		audioSource.Pause ();
	}
}
