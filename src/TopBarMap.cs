using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's top bar. updateHeart shows the stored hearts again.
/// </summary>
public class TopBarMap : MonoBehaviour {
	public static TopBarMap instance;
	public Text txtHeart;

	void Awake () {
		instance = this;
	}

	public void updateHeart () {
		txtHeart.text = PlayerPrefs.GetInt ("PlayerHeart").ToString ();
	}
}
