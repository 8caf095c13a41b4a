/*
 * Checks the options panel opened from the pause menu or the main menu: language, light intensity,
 * typed movement keys, joystick side and controls mode. Each choice is checked both in
 * gameData.txt, read through Game.Settings, and in the scene objects it changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
    static string Label(string name)
    {
        return Game.Find(name).transform.GetChild(0).GetComponent<Text>().text;
    }

    [Fact]
    public void LanguageTogglesAndBackRelabelsThePauseMenuAndResultScreens()
    {
        using Game game = Game.Level(android: true);
        // Language toggles from the default fr to en and the panel texts change at once; the pause
        // menu images and the victory and defeat screens change only after Back.
        game.Do("click Pause", "click Options", "click Language");
        Assert.Equal("en", game.Settings.language);
        Assert.Equal("Settings", Game.Get<Text>("Title").text);
        Assert.Equal("Light intensity", Game.Get<Text>("intensityTitle").text);
        Assert.Equal("Language : English", Label("Language"));
        Assert.Equal("Joystick: left hand", Label("joyButton"));
        Assert.Equal("Controls: joystick", Label("Controller"));
        game.Do("click Back");
        Assert.Equal("image/buttons_en/resume", Game.Get<Image>("Resume").sprite.name);
        UIsettings screens = Game.Get<UIsettings>("UI");
        Assert.Equal("You have been spotted!", screens.canvas_defeat.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("image/buttons_en/next_level", screens.canvas_victory.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite.name);
        // A second click toggles back to fr.
        game.Do("click Options", "click Language");
        Assert.Equal("fr", game.Settings.language);
        Assert.Equal("Langue : Français", Label("Language"));
    }

    [Fact]
    public void LightIntensityIsHighlightedSavedAndAppliedToTheAmbientLight()
    {
        using Game game = Game.Level();
        // Default ambient intensity is 0.25; choosing 1 saves 1, highlights that label over the
        // others and sets intensity 0.15.
        Assert.Equal(0.25f, Game.Get<Light>("Ambient light").intensity);
        game.Do("click Pause", "click Options", "click 1");
        Assert.Equal(255, Game.Find("1").transform.GetChild(0).GetComponent<Text>().color.r);
        Assert.True(Game.Find("3").transform.GetChild(0).GetComponent<Text>().color.r < 1);
        Assert.Equal(1, game.Settings.lightIntensity);
        Assert.Equal(0.15f, Game.Get<Light>("Ambient light").intensity);
    }

    [Fact]
    public void TypedKeyIsSavedAnEmptyFieldKeepsItAndThePlayerMovesWithIt()
    {
        using Game game = Game.Level();
        // Typing an empty value after w leaves w saved, and the untouched backward key keeps its
        // default s.
        game.Do("click Pause", "click Options", "type InputForward w", "type InputForward ");
        Assert.Equal("w", game.Settings.inputForward);
        Assert.Equal("s", game.Settings.inputBackward);
        game.Do("click Back", "click Resume", "hold w", "wait 0.5");
        // Holding the newly bound w moves the player past z 3 in 0.5 s.
        Assert.True(Game.At("Player").z > 3);
    }

    [Fact]
    public void JoystickSideFlipsTheJoystickAndIsSaved()
    {
        using Game game = Game.Level(android: true);
        // Flipping the side moves the joystick box from x 150 to 650 and saves joyValue 2.
        Assert.Equal(150, Game.At("JoyBox").x);
        game.Do("click Pause", "click Options", "click joyButton");
        Assert.Equal(650, Game.At("JoyBox").x);
        Assert.Equal(2, game.Settings.joyValue);
        // The label is in French because the default language is kept.
        Assert.Equal("Joystick : main droite", Label("joyButton"));
    }

    [Fact]
    public void ControlsModeShowsTheButtonsAndThePlayerMovesByThem()
    {
        using Game game = Game.Level(android: true);
        // Controls mode 1 removes the joystick box and its side button; touching Up moves the
        // player and lifting stops it.
        game.Do("click Pause", "click Options", "click Controller");
        Assert.Equal(1, game.Settings.UiModeValue);
        Assert.Null(Game.Find("JoyBox"));
        Assert.Null(Game.Find("joyButton"));
        game.Do("click Back", "click Resume", "touch Up 650 210", "wait 0.5");
        Assert.True(Game.At("Player").z > 3);
        game.Do("lift", "wait 0.1");
        float stopped = Game.At("Player").z;
        game.Do("wait 0.5");
        Assert.Equal(stopped, Game.At("Player").z);
    }

    [Fact]
    public void ControlsModeChosenInTheMainMenuIsSavedAndOpensTheLevelWithButtons()
    {
        using Game game = new Game(android: true);
        // The mode chosen in the main menu is saved and read when the level loads, which then
        // shows buttonBox instead of JoyBox.
        game.Do("click Options", "click Controller", "click Back");
        Assert.Equal(1, game.Settings.UiModeValue);
        game.Do("click Play", "click Panel_level(Clone) 1");
        Assert.NotNull(Game.Find("buttonBox"));
        Assert.Null(Game.Find("JoyBox"));
    }
}
