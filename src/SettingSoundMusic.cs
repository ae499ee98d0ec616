using UnityEngine;

/// <summary>
/// Sound settings shared by every screen.
/// </summary>
public class SettingSoundMusic : MonoBehaviour {
	/// <summary>
	/// Volume of the sound effects, from 0 to 1.
	/// </summary>
	public static float volumSound = 1f;
}
