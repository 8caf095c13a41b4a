/*
 * Plays the first level and checks movement by keyboard and on-screen joystick, pausing, the key
 * pass and doors, the exit with the level files it updates, and room bounds and neighbours. Each
 * test starts a fresh Game, drives it with command lines and reads positions, animations, time
 * scale and saved files.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void ADirectionKeyFirstTurnsThePlayerThenMovesItAndTheCameraFollows()
    {
        using Game game = Game.Level();
        // Console output is captured for one input frame so that an exception logged during it
        // fails the test; the previous writer is restored before asserting.
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        game.Do("hold d", "wait 0.0167");
        System.Console.SetOut(console);
        Assert.DoesNotContain("Exception", log.ToString());
        Transform player = Game.Find("Player").transform;
        // After the first frame, about 0.0167 s, the player faces +x but has not moved yet.
        Assert.Equal(0, player.position.x);
        Assert.True(player.forward.x > 0.99f);
        game.Do("wait 0.5");
        // In 0.5 s it covers 3.5 to 4.5 units, about 8 units a second.
        Assert.InRange(player.position.x, 3.5f, 4.5f);
        Assert.Equal("Running@InPlace@Male", Game.Get<Animation>("Player").playing);
        game.Do("release d", "wait 0.1");
        // The 0.1 s wait after release lets the last step finish before the stopped position is
        // taken.
        float stopped = player.position.x;
        game.Do("wait 0.5");
        Assert.Equal(stopped, player.position.x);
        Assert.Equal("idle", Game.Get<Animation>("Player").playing);
        // The camera follows at height 27 and z 10, lined up with the player's x.
        Assert.Equal(new Vector3(stopped, 27, 10).ToString(), Game.At("Camera").ToString());
    }

    [Theory]
    [InlineData("fixed")]
    [InlineData("floating")]
    [InlineData("dynamic")]
    public void DraggingTheJoystickMovesThePlayerPastTheDeadZone(string joystick)
    {
        using Game game = Game.Level(android: true, joystick: joystick);
        // A 20-pixel drag (150 to 170) stays inside the dead zone and the player stays at z 0; a
        // 150-pixel drag moves it forward and sets the up input until the finger lifts. Runs once
        // per joystick mode.
        game.Do("touch Joystick 150 150", "drag 150 170", "wait 0.5");
        Assert.Equal(0, Game.At("Player").z);
        game.Do("drag 150 300", "wait 0.5");
        Assert.True(Game.At("Player").z > 3);
        Assert.True(Game.Get<bttPhone>("SmartphoneUI").getUpValue());
        game.Do("lift");
        Assert.False(Game.Get<bttPhone>("SmartphoneUI").getUpValue());
    }

    [Fact]
    public void PauseFreezesTheGameUntilResumeAndMainMenuLeaves()
    {
        using Game game = Game.Level();
        // With timeScale 0 the first guard stays at its start x 12 for 3 s; after Resume it moves
        // on.
        game.Do("click Pause", "wait 3");
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Game.Find("Pause"));
        Assert.Equal(12, Game.Guard(0).transform.position.x);
        game.Do("click Resume", "wait 2.5");
        Assert.Null(Game.Find("pause_menu"));
        Assert.True(Game.Guard(0).transform.position.x > 12);
        game.Do("click Pause", "click Main menu");
        Assert.Equal("MainMenu", Game.Scene);
        // Leaving for the main menu puts timeScale back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheKeyPassUnlocksTheDoorWhichOpensForThePlayerAndClosesBehind()
    {
        using Game game = Game.Level();
        // Walking forward 1.2 s picks up the key pass, which removes it, unlocks the door switch
        // and changes its light and material.
        game.Do("hold z", "wait 1.2");
        Assert.Null(Game.Find("Key pass"));
        Assert.False(Game.Get<interrupteurSettings>("Door switch").locked);
        Assert.Equal(207, Game.Get<Light>("Door switch").color.b);
        Assert.Equal("Materials/Blue_Eye", Game.Get<Renderer>("Door switch").material.name);
        game.Do("wait 1.2");
        // The door slides along x as the player nears it and, 1.5 s after the player stops, is
        // back within 0.1 of x 0.
        Assert.True(Game.At("Door").x > 0);
        game.Do("wait 0.6", "release z", "wait 1.5");
        Assert.InRange(Game.At("Door").x, 0, 0.1f);
    }

    [Fact]
    public void ALockedDoorStaysShutForThePlayerAndOpensForAGuard()
    {
        using Game game = Game.Level();
        // Stepping right first misses the key pass, so the player reaches z about 20 while the
        // locked door stays at x 0; a guard placed beside it then opens it.
        game.Do("hold d", "wait 0.3", "release d", "hold z", "wait 2.5", "release z");
        Assert.NotNull(Game.Find("Key pass"));
        Assert.InRange(Game.At("Player").z, 18, 22);
        Assert.Equal(0, Game.At("Door").x);
        Game.Guard(1).transform.position = new Vector3(-2, 1, 20);
        game.Do("wait 0.3");
        Assert.True(Game.At("Door").x > 0);
    }

    [Fact]
    public void ReachingTheExitFinishesTheLevelAndUnlocksTheNextUntilTheLastLevel()
    {
        using Game game = Game.Level();
        // Walking forward 6 s reaches the exit: time stops, the ambient blue becomes 207/255 and
        // lvl1.txt is marked finished.
        game.Do("hold z", "wait 6");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(207f / 255, Game.Get<Light>("Ambient light").color.b);
        Assert.Contains("\"finish\":\"yes\"", game.Saved("lvl1.txt"));
        // Next level is enabled while another level follows; on level 2 of 2 it is disabled and
        // clicking it stays in Warehouse.
        Assert.True(Game.Get<Button>("Next level").interactable);
        game.Do("release z", "click Next level");
        Assert.Equal("Warehouse", Game.Scene);
        game.Do("hold z", "wait 6");
        Assert.Contains("\"finish\":\"yes\"", game.Saved("lvl2.txt"));
        Assert.False(Game.Get<Button>("Next level").interactable);
        game.Do("release z", "click Next level");
        Assert.Equal("Warehouse", Game.Scene);
        game.Do("click Levels");
        // The list now shows level 2 as finished.
        Assert.Equal("État : Terminé", Game.Find("content").transform.GetChild(1).GetChild(3).GetComponent<Text>().text);
        Assert.Equal(1, Game.Find("content").transform.GetChild(1).GetComponent<Image>().color.r);
    }

    [Fact]
    public void EachRoomKnowsItsBoundsAndItsTwoNearestRooms()
    {
        using Game game = Game.Level();
        roomSettings first = Game.Get<roomSettings>("room1");
        // room1 spans x -6 to 6 and z -2 to 12, read as min_X, max_X, min_Z, max_Z.
        Assert.Equal(new[] { -6f, 6f, -2f, 12f }, new[] { first.min_X, first.max_X, first.min_Z, first.max_Z });
        Transform wayRooms = Game.Find("WayRooms").transform;
        Assert.Equal(new[] { "room2", "room4" }, Names(wayRooms.GetChild(0)));
        Assert.Equal(new[] { "room2", "room4" }, Names(wayRooms.GetChild(2)));
        Assert.Equal(new[] { "room1", "room2" }, Names(wayRooms.GetChild(3)));
    }

    static string[] Names(Transform room)
    {
        // Sorting makes the check independent of the order getVoisin returns.
        string[] names = System.Array.ConvertAll(room.GetComponent<WayRoomSettings>().getVoisin(), t => t.name);
        System.Array.Sort(names);
        return names;
    }
}
