using UnityEngine;

/// <summary>
/// Settings and progress kept in PlayerPrefs: music and music_song (1 = on) and the best and
/// last levels reached.
/// </summary>
public static class SaveLoad {

	public static int music;
	public static int music_song;
	public static int best;
	public static int last;

	public static void Load () {
		music = PlayerPrefs.GetInt ("music", 1);
		music_song = PlayerPrefs.GetInt ("music_song", 1);
		best = PlayerPrefs.GetInt ("best", 0);
		last = PlayerPrefs.GetInt ("last", 0);
	}

	public static void SaveMusic () {
		PlayerPrefs.SetInt ("music", music);
	}

	public static void SaveMusicSong () {
		PlayerPrefs.SetInt ("music_song", music_song);
	}

	public static void SaveProgress () {
		PlayerPrefs.SetInt ("best", best);
		PlayerPrefs.SetInt ("last", last);
	}
}
