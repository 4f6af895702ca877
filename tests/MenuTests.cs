using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensInEnglishWithBestStageAndSoundSprites()
    {
        UnityEngine.PlayerPrefs.SetInt("best", 4);
        UnityEngine.Engine.Load("MainScreen");

        Assert.Equal("Best stage 4", Scenes.menu.bestText.text);
        Assert.Equal("Play", Scenes.menu.playText.text);
        Assert.Equal("New game", Scenes.menu.playNewGame.text);
        Assert.Equal("Loading...", Scenes.menu.loadingText.text);
        Assert.Equal("music_button", Scenes.menu.musicButton.image.overrideSprite.name);
        Assert.Equal("music_song_button", Scenes.menu.musicSongButton.image.overrideSprite.name);
    }
}
