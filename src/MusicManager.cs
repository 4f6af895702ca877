/*
 * Keeps a single music player that survives scene loads and switches between the day and night
 * clips. Awake destroys any later duplicate, so the first instance stays. SetCurrentMusic stores
 * the id and reloads the clip, which plays only while the music_song setting is 1.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	
	private AudioSource source;
	private static MusicManager instance = null;
	private int currentMusic;

	public static MusicManager Instance {
		get { 
			return instance; 	
		}
	}
	
	void  Awake(){
		if (instance != null && instance != this) {
			// The return skips taking the AudioSource on the duplicate being destroyed.
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
		source = GetComponent<AudioSource> ();
	}

	public void Pause() {
		source.Pause ();
	}

	public void Play() {
		source.Play ();
	}

	void Start() {
		if (SaveLoad.music_song == 1) {
			Play ();
		} else {

		}
	}

	public int GetCurrentMusic() {
		return currentMusic;
	}

	public void SetCurrentMusic(int currentMusic) {
		this.currentMusic = currentMusic;
		CheckCurrentMusic ();
	}

	public void CheckCurrentMusic () {
		// An id other than day or night leaves the clip unchanged.
		if (currentMusic == MazeGenerator.DAY_MAZE) {
			source.clip = Resources.Load<AudioClip> ("music/Doctor_Turtle-Know_No_No-Nos_converted");
			if (SaveLoad.music_song == 1) {
				Play ();
			}
		} else if(currentMusic == MazeGenerator.NIGHT_MAZE){
			source.clip = Resources.Load<AudioClip> ("music/Three_Chain_Links_-_12_-_Bindings_converted");
			if (SaveLoad.music_song == 1) {
				Play ();
			}
		}
	}
}
