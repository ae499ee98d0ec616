using UnityEngine;

namespace Com.IXTETOR.Foodcourt {
	/// <summary>
	/// Plays the shops' button click and purchase sounds at the sound-effect volume.
	/// </summary>
	public class SoundManager : MonoBehaviour {
		public static SoundManager instance;
		private AudioSource audioSource;

		void Awake () {
			instance = this;
			audioSource = gameObject.AddComponent<AudioSource> ();
		}

		public void SoundButtonClick () {
			audioSource.PlayOneShot (Resources.Load<AudioClip> ("Music/button_click"), SettingSoundMusic.volumSound);
		}

		public void Sound_BuyIAP () {
			audioSource.PlayOneShot (Resources.Load<AudioClip> ("Music/buy_iap"), SettingSoundMusic.volumSound);
		}
	}
}
