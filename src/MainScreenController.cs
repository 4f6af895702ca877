/*
 * Runs the main menu: Awake loads saved progress and settings and picks Russian or English for the
 * localization manager, and Start fills the localized labels, the best-stage line and the two
 * music button sprites. Play either shows a continue panel or starts a new game, and both start
 * paths set MazeInfo.level before loading the "Maze" scene. The music toggles flip a 0/1 setting
 * in SaveLoad, save it and redraw the matching button, so the button always reflects the stored
 * value.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityStandardAssets.Characters.FirstPerson;

public class MainScreenController : MonoBehaviour {

	public Image continuePanel;
	public Button continueButton;
	public Text continueText;
	public Text bestText;

	public Text playText;
	public Text playNewGame;

	public Text loadingText;

	public Button musicButton;
	public Button musicSongButton;

	void Awake() {
		// Loading in Awake fills SaveLoad.best, music and music_song before Start reads them.
		SaveLoad.Load ();
		LanguageManager langManager = LanguageManager.Instance;
		langManager.OnChangeLanguage += OnChangeLanguage;

		// Any system language other than Russian falls back to "en".
		if (Application.systemLanguage == SystemLanguage.Russian) {
			langManager.ChangeLanguage ("ru");
		} else {
			langManager.ChangeLanguage ("en");
		}
	}

	// Use this for initialization
	void Start () {
		UpdateMusicButton ();
		UpdateMusicSongButton ();
		bestText.text = LanguageManager.Instance.GetTextValue ("SmartLocalization.BestStage") + " " + SaveLoad.best;

		playText.text = LanguageManager.Instance.GetTextValue ("SmartLocalization.Play");
		playNewGame.text = LanguageManager.Instance.GetTextValue ("SmartLocalization.PlayNewGame");
		loadingText.text = LanguageManager.Instance.GetTextValue ("SmartLocalization.Loading");
	}

	private void OnChangeLanguage(LanguageManager thisLanguageManager) {

	}

	void OnDestroy() {
		// Removing the handler keeps the manager from holding a reference to this destroyed menu.
		LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	private void UpdateMusicButton() {
		// Any value other than 1 shows the mute sprite.
		if (SaveLoad.music == 1) {
			musicButton.image.overrideSprite = Resources.Load<Sprite> ("ui/music_button");
		} else {
			musicButton.image.overrideSprite = Resources.Load<Sprite> ("ui/music_button_mute");
		}
	}

	private void UpdateMusicSongButton() {
		if (SaveLoad.music_song == 1) {
			musicSongButton.image.overrideSprite = Resources.Load<Sprite> ("ui/music_song_button");
		} else {
			musicSongButton.image.overrideSprite = Resources.Load<Sprite> ("ui/music_song_button_mute");
		}
	}

	public void ToggleMusic() {
		// Only 0 and 1 are flipped; any other stored value is left as is, but the button is still
		// redrawn.
		if (SaveLoad.music == 1) {
			SaveLoad.music = 0;
			SaveLoad.SaveMusic ();
		} else if (SaveLoad.music == 0) {
			SaveLoad.music = 1;
			SaveLoad.SaveMusic ();
		}
		UpdateMusicButton ();
	}

	public void ToggleMusicSong(){
		if (SaveLoad.music_song == 1) {
			SaveLoad.music_song = 0;
			// The song toggle also pauses or resumes the persistent MusicManager at once, not just
			// the saved setting.
			MusicManager.Instance.Pause ();
			SaveLoad.SaveMusicSong ();
		} else if (SaveLoad.music_song == 0) {
			SaveLoad.music_song = 1;
			MusicManager.Instance.Play ();
			SaveLoad.SaveMusicSong ();
		}
		UpdateMusicSongButton ();
	}

	void ShowLoadingText() {
		loadingText.gameObject.SetActive (true);
	}

	public void Play() {
		// Continue is offered only past level 1, for example last = 5 shows the localized continue
		// text followed by " 5"; a last of 0 or 1 starts a new game directly.
		if (SaveLoad.last > 1) {
			continuePanel.gameObject.SetActive (true);
			continueText.text = LanguageManager.Instance.GetTextValue ("SmartLocalization.ContinueFrom") + " " + SaveLoad.last;
		} else {
			PlayNewGame ();
		}
	}

	public void PlayNewGame() {
		// MazeGenerator derives the grid size from level when its width and height are both 0.
		MazeInfo.level = 1;
		MazeInfo.size = 6;

		Application.LoadLevel ("Maze");
		loadingText.gameObject.SetActive (true);
	}

	public void ContinueGame() {
		MazeInfo.level = SaveLoad.last;
		Application.LoadLevel ("Maze");
		loadingText.gameObject.SetActive (true);
	}
}
