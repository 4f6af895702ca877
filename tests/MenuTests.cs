/*
 * Checks the main menu: English or Russian texts chosen from the UI culture, the sound and music
 * toggles that flip a sprite and a PlayerPrefs value, the play flow with or without saved
 * progress, Escape quitting, and that SaveLoad reads back what the buttons stored. Sprite returns
 * the override sprite's name, which shows each toggle's state.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static string Sprite(UnityEngine.UI.Button button)
    {
        return button.image.overrideSprite.name;
    }

    [Fact]
    public void MenuOpensInEnglishWithBestStageAndSoundSprites()
    {
        // The base constructor has already opened the menu, so it is reopened to read the new best
        // value.
        PlayerPrefs.SetInt("best", 4);
        OpenMenu();

        Assert.Equal("Best stage 4", Scenes.menu.bestText.text);
        Assert.Equal("Play", Scenes.menu.playText.text);
        Assert.Equal("New game", Scenes.menu.playNewGame.text);
        Assert.Equal("Loading...", Scenes.menu.loadingText.text);
        Assert.Equal("music_button", Sprite(Scenes.menu.musicButton));
        Assert.Equal("music_song_button", Sprite(Scenes.menu.musicSongButton));
    }

    [Fact]
    public void RussianSystemLanguageGivesRussianTexts()
    {
        // The culture is switched after the base constructor opened the menu in English, so the
        // menu has to be opened again.
        CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("ru-RU");
        OpenMenu();

        Assert.Equal("Лучший этап 0", Scenes.menu.bestText.text);
        Assert.Equal("Играть", Scenes.menu.playText.text);
    }

    [Fact]
    public void SoundButtonFlipsAndSavesTheSetting()
    {
        Run("button music");
        // Each read passes the opposite of the expected value as its default, so the assert holds
        // only if the value was actually written.
        Assert.Equal(0, PlayerPrefs.GetInt("music", 1));
        Assert.Equal("music_button_mute", Sprite(Scenes.menu.musicButton));

        Run("button music");
        Assert.Equal(1, PlayerPrefs.GetInt("music", 0));
        Assert.Equal("music_button", Sprite(Scenes.menu.musicButton));
    }

    [Fact]
    public void MusicButtonPausesAndPlaysTheMusicAndSavesTheSetting()
    {
        AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
        Run("button song");
        Assert.False(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("music_song", 1));
        Assert.Equal("music_song_button_mute", Sprite(Scenes.menu.musicSongButton));

        Run("button song");
        Assert.True(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("music_song", 0));
        Assert.Equal("music_song_button", Sprite(Scenes.menu.musicSongButton));
    }

    [Fact]
    public void PlayFromLevelOneStartsANewGame()
    {
        // A last of 1 means there is no progress to continue, so play goes straight into level 1
        // without the continue panel.
        PlayerPrefs.SetInt("last", 1);
        OpenMenu();
        Run("button play");

        Assert.Equal((1, 6), (MazeInfo.level, Scenes.maze.width));
    }

    [Fact]
    public void PlayWithProgressOffersToContinueFromTheLastLevelOrStartANewGame()
    {
        PlayerPrefs.SetInt("last", 3);
        OpenMenu();
        Run("button play");
        Assert.True(Scenes.menu.continuePanel.gameObject.activeSelf);
        Assert.Equal("Continue from 3", Scenes.menu.continueText.text);

        Run("button continue");
        // Level sizes grow by 3 per level (6, 9, 12), so a width of 12 confirms level 3.
        Assert.Equal((3, 12), (MazeInfo.level, Scenes.maze.width));

        OpenMenu();
        Run("button play", "button new");
        Assert.Equal((1, 6), (MazeInfo.level, Scenes.maze.width));
    }

    [Fact]
    public void EscapeOnTheMenuQuits()
    {
        Run("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SettingsAndProgressSurviveANewLoad()
    {
        Run("button music", "button song", "button play");
        Scenes.gameController.SetLevelCompleted(true);
        // Every field is set to -1 so that Load must overwrite each one. The expected values are
        // music and song off, and last and best both 2 after level 1 is completed.
        SaveLoad.music = SaveLoad.music_song = SaveLoad.best = SaveLoad.last = -1;
        SaveLoad.Load();

        Assert.Equal((0, 0, 2, 2), (SaveLoad.music, SaveLoad.music_song, SaveLoad.best, SaveLoad.last));
    }
}
