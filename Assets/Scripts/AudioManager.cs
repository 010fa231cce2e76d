using UnityEngine;

public class AudioManager : MonoBehaviour {
	public static AudioManager instance;
	public AudioSource music;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Starts the boss music.
	/// </summary>
	public void StartMusicMaestro () {
		music.Play ();
	}
}
