/*
 * Checks guard behaviour in the first level: patrol timing, chase and search after the player is
 * seen, defeat on contact, and alerts from the security camera. Each test drives the game with
 * timed key holds and waits, then reads the guards' NavMeshAgent speed and destination and the
 * animation they are playing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GuardTests
{
    /// <summary>
    /// Returns the clip name the guard's Animation reports as playing.
    /// </summary>
    static string Playing(NavMeshAgent guard)
    {
        return guard.GetComponent<Animation>().playing;
    }

    static bool OnPatrol(NavMeshAgent guard)
    {
        // Waypoints are found by name: a guard named X has an object "X patrol" whose children are
        // its points.
        Transform points = Game.Find(guard.name + " patrol").transform;
        // Positions are compared in their rounded string form, so small float differences do not
        // break the match; true when the destination is any of the waypoints.
        return Enumerable.Range(0, points.childCount).Any(i => points.GetChild(i).position.ToString() == guard.destination.ToString());
    }

    [Fact]
    public void AGuardWalksItsWaypointsInOrderAndPausesAtEach()
    {
        using Game game = Game.Level();
        NavMeshAgent guard = Game.Guard(0);
        // At 1.5 s the guard is still paused at its first waypoint, x 12.
        game.Do("wait 1.5");
        Assert.Equal(12, guard.transform.position.x);
        Assert.Equal("idle_ennemy", Playing(guard));
        game.Do("wait 1.5");
        // By 3 s it has left and walks at speed 4 somewhere between x 13 and 29.
        Assert.InRange(guard.transform.position.x, 13, 29);
        Assert.Equal(4, guard.speed);
        Assert.Equal("Walking@InPlace@Male", Playing(guard));
        game.Do("wait 4");
        // At 7 s it pauses near the far waypoint at x 30; at 10 s it walks back toward (12, 1,
        // 16), so it cycles through its points.
        Assert.InRange(guard.transform.position.x, 29.8f, 30);
        Assert.Equal("idle_ennemy", Playing(guard));
        game.Do("wait 3");
        Assert.InRange(guard.transform.position.x, 13, 29);
        Assert.Equal(new Vector3(12, 1, 16).ToString(), guard.destination.ToString());
    }

    [Fact]
    public void ASeenPlayerIsChasedByEveryGuardThenSearchedForThenTheyPatrolAgain()
    {
        using Game game = Game.Level();
        // The right then forward moves bring the player into sight; 11 s later both guards run at
        // speed 13 to the player's position, so one sighting alerts every guard.
        game.Do("hold d", "wait 0.4", "release d", "hold z", "wait 0.3", "release z", "wait 11");
        string player = Game.At("Player").ToString();
        Assert.All(new[] { Game.Guard(0), Game.Guard(1) }, guard =>
        {
            Assert.Equal(13, guard.speed);
            Assert.Equal(player, guard.destination.ToString());
        });
        // Moving back out of sight and waiting 5 s leaves the guards searching: not walking and
        // not heading for any waypoint.
        game.Do("hold s", "wait 1.2", "release s", "wait 5");
        Assert.All(new[] { Game.Guard(0), Game.Guard(1) }, guard =>
        {
            Assert.NotEqual("Walking@InPlace@Male", Playing(guard));
            Assert.False(OnPatrol(guard));
        });
        // After 8 s more the search ends and both guards are back at a non-chase speed with a
        // waypoint destination.
        game.Do("wait 8");
        Assert.All(new[] { Game.Guard(0), Game.Guard(1) }, guard =>
        {
            Assert.NotEqual(13, guard.speed);
            Assert.True(OnPatrol(guard));
        });
    }

    [Fact]
    public void AGuardTouchingThePlayerEndsTheLevelInDefeat()
    {
        using Game game = Game.Level();
        // Moving the player onto a guard causes contact at once, without waiting for a chase.
        Game.Find("Player").transform.position = Game.Guard(0).transform.position;
        game.Do("wait 0.5");
        // Within 0.5 s time stops, the pause button goes and the ambient and every tagged lamp get
        // red 253/255, but the defeat menu appears only after about 0.6 s more.
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Game.Find("Pause"));
        Assert.Equal(253f / 255, Game.Get<Light>("Ambient light").color.r);
        Assert.All(GameObject.FindGameObjectsWithTag("Light"), lamp => Assert.Equal(253f / 255, lamp.GetComponent<Light>().color.r));
        Assert.Null(Game.Find("defeat_menu"));
        game.Do("wait 0.6");
        Assert.NotNull(Game.Find("defeat_menu"));
        // Restart sets timeScale back to 1 and the player back at z 0; a second contact then
        // checks that Menu leaves to the main menu.
        game.Do("click Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Game.At("Player").z);
        Assert.Null(Game.Find("defeat_menu"));
        Game.Find("Player").transform.position = Game.Guard(0).transform.position;
        game.Do("wait 1.2", "click Menu");
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void ThePlayerInTheSecurityCamerasConeAlertsTheGuards()
    {
        using Game game = Game.Level();
        // 0.1 s into moving left guard 1 is not yet at chase speed; after 0.4 s the player is in
        // the camera cone and both guards chase the player's position.
        game.Do("hold q", "wait 0.1");
        Assert.NotEqual(13, Game.Guard(1).speed);
        game.Do("wait 0.3", "release q", "wait 0.1");
        Assert.All(new[] { Game.Guard(0), Game.Guard(1) }, guard =>
        {
            Assert.Equal(13, guard.speed);
            Assert.Equal(Game.At("Player").ToString(), guard.destination.ToString());
        });
    }
}
