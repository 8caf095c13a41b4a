/*
 * Checks the main menu: first start copies the default settings file and labels buttons from it,
 * and Play, Quit and Options switch scenes or panels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstStartMakesTheSettingsFileAndShowsTheMenuInTheSavedLanguage()
    {
        using Game game = new Game();
        // On first start gameData.txt equals the bundled default settings text, and the buttons
        // use the French images.
        Assert.Equal(Resources.Load<TextAsset>("StreamingAssets/gameSettings").text, game.Saved("gameData.txt"));
        Assert.Equal("image/buttons_fr/play", Game.Get<Image>("Play").sprite.name);
        Assert.Equal("image/buttons_fr/left_game", Game.Get<Image>("Quit").sprite.name);
        Assert.Null(Game.Find("quit_menu"));
        Assert.Null(Game.Find("options_menu"));
    }

    [Fact]
    public void PlayLoadsTheLevelSelection()
    {
        using Game game = new Game();
        game.Do("click Play");
        Assert.Equal("SelectedLevelMenu", Game.Scene);
    }

    [Fact]
    public void QuitAsksFirst()
    {
        using Game game = new Game();
        game.Do("click Quit");
        // Quit swaps the main panel for a confirmation; No swaps back without quitting, and Yes
        // sets Engine.quit.
        Assert.NotNull(Game.Find("quit_menu"));
        Assert.Null(Game.Find("main_menu"));
        game.Do("click No");
        Assert.NotNull(Game.Find("main_menu"));
        Assert.Null(Game.Find("quit_menu"));
        Assert.False(Engine.quit);
        game.Do("click Quit", "click Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BackFromOptionsRelabelsTheMenuInTheChosenLanguage()
    {
        using Game game = new Game();
        game.Do("click Options");
        Assert.NotNull(Game.Find("options_menu"));
        Assert.Null(Game.Find("main_menu"));
        // Toggling the language shows no change on the main menu until Back, which reloads the
        // button images in English.
        game.Do("click Language", "click Back");
        Assert.Null(Game.Find("options_menu"));
        Assert.Equal("image/buttons_en/play", Game.Get<Image>("Play").sprite.name);
        Assert.Equal("image/buttons_en/options", Game.Get<Image>("Options").sprite.name);
    }
}
