/*
 * Plays the game through Host.Command as a typed session would and asserts on what it leaves
 * behind: positions, scales, hunger, spawned counts, the overlay colour, the scene index and
 * printed sounds. The constructor redirects the console, boots and sends play, so every test
 * starts with the game scene built but none of its behaviours started yet. Frames are 0.02 s, so
 * "run 50" is one second of play. The helpers look objects up by name or tag on each use, since a
 * scene load replaces them all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the game does, each from the game scene that the example's menu loads.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Redirected before Boot so every print, sound lines included, lands in output for the
        // assertions.
        Console.SetOut(output);
        Host.Boot();
        Host.Command("play");
    }

    static Transform Turtle => GameObject.Find("TurtleBoi").transform;
    static float Speed => Turtle.GetComponent<Player>().speed;
    /// <summary>
    /// The same z-angle formula as Host.Status, in single precision, giving degrees.
    /// </summary>
    static float Tilt => 2 * MathF.Atan2(Turtle.rotation.z, Turtle.rotation.w) * 180 / MathF.PI;
    static GameManager Manager => GameObject.Find("GameManager").GetComponent<GameManager>();
    static Color Overlay => Manager.BGOverlay.GetComponent<Renderer>().material.GetColor("_Color");
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// Gives the component of type T from each active object with the tag; templates taken out of
    /// the scene are never counted.
    /// </summary>
    static T[] All<T>(string tag) => GameObject.FindGameObjectsWithTag(tag).Select(o => o.GetComponent<T>()).ToArray();

    /// <summary>
    /// Measures the straight-line distance the turtle moved in world space, which includes any
    /// movement of its parent.
    /// </summary>
    static float Moved(string command)
    {
        var before = Turtle.position;
        Host.Command(command);
        return Vector3.Distance(before, Turtle.position);
    }

    /// <summary>
    /// Each touch hits the Food nearest the turtle and runs one frame.
    /// </summary>
    static void Eat(int food)
    {
        for (int i = 0; i < food; i++)
            Host.Command("touch Food");
    }

    [Fact]
    public void MenuPlaysAndQuits()
    {
        // Rebooting goes back to the menu, the only scene where quit is accepted.
        Assert.Equal(1, Scene);
        bool quit = false;
        Application.quitting += () => quit = true;
        Host.Boot();
        Host.Command("quit");
        Assert.True(quit);
    }

    [Fact]
    public void TurtleMovesFacesAndTiltsItsNoseUpForWWhicheverWayItFaces()
    {
        // 50 frames make one second: the turtle covers 3 units right with a positive 1.66 x scale,
        // and a second of A brings it back to 0 and flips the scale.
        Host.Command("run 50 D");
        Assert.Equal((3f, 1.66f), (MathF.Round(Turtle.position.x, 3), Turtle.localScale.x));
        Host.Command("run 50 A");
        Assert.Equal((0f, -1.66f), (MathF.Round(Turtle.position.x, 3), Turtle.localScale.x));
        // W moves the parent rather than the turtle, 3 units up in one second; facing left the
        // tilt reads −30°, then S gives +30° facing left, while facing right W gives +30° and S
        // −30°.
        Host.Command("run 50 W");
        Assert.Equal((3f, -30f), (MathF.Round(Turtle.parent.position.y, 3), MathF.Round(Tilt)));
        Host.Command("run 1 S");
        Assert.Equal(30f, MathF.Round(Tilt));
        Host.Command("run 1 D");
        Host.Command("run 1 W");
        Assert.Equal(30f, MathF.Round(Tilt));
        Host.Command("run 1 S");
        Assert.Equal(-30f, MathF.Round(Tilt));
        // Two keys at once leave the speed field at 1.5; the plastic test expects half of that,
        // 0.75, while slowed.
        Host.Command("run 2 SD");
        Assert.Equal(1.5f, Speed);
    }

    [Fact]
    public void HungerDropsEachSecondAndShows()
    {
        // 110 frames are 2.2 s, two whole seconds, hence two drops to 98, which the HUD text
        // repeats.
        Host.Command("run 110");
        Assert.Equal(98, Player.hunger);
        Assert.Equal("Hunger: 98", GameObject.Find("HUD").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void EatingFoodFeedsCountsAndBites()
    {
        // Food exists only once a wave has spawned, so Tr1 is touched first; wave one brings six
        // food, and eating one leaves five.
        Host.Command("touch Tr1");
        Host.Command("touch Food");
        Assert.Equal((105f, 1, 5), (Player.hunger, Manager.food, All<Food>("Food").Length));
        Assert.Contains("Sound: bite", output.ToString());
    }

    [Fact]
    public void PlasticHurtsAndSlowsForFiveSeconds()
    {
        Host.Command("touch Tr1");
        Host.Command("touch Plastic");
        // Wave one's five plastic drop to four, so the piece that hit is gone.
        Assert.Equal((95f, 4), (Player.hunger, All<Plastic>("Plastic").Length));
        Assert.Contains("Sound: plastic", output.ToString());
        // 245 frames are 4.9 s and cover 2.45 units, 0.5 a second against the 3 a second of the
        // unslowed turtle.
        Assert.Equal(2.45f, Moved("run 245 D"), 3);
        Host.Command("run 1 DW");
        Assert.Equal(0.75f, Speed);
        // About 307 frames, over 6 s, have now passed since the hit, so a further second of D
        // covers the full 3 units again.
        Host.Command("run 60 D");
        Assert.Equal(3, Moved("run 50 D"), 3);
        // A second hit within the 5 seconds slows for 5 seconds from that hit.
        Host.Command("touch Plastic");
        // The next hit lands 150 frames (3 s) after this one; the full 245 frames after it still
        // move at 0.5 a second, though the earlier slow would have ended within them.
        Host.Command("run 150 D");
        Host.Command("touch Plastic");
        Assert.Equal(2.45f, Moved("run 245 D"), 3);
    }

    [Fact]
    public void EachTriggerSpawnsItsWaveOnceInItsArea()
    {
        // The (left, right, bottom, top) of the area where each zone's new spawn points must fall,
        // one per trigger.
        var areas = new[] { (-20, -1, 1, 13), (1, 20, 1, 13), (-20, -1, -24, -10), (1, 20, -24, -10) };
        var seen = new List<Vector3>();
        for (int zone = 1; zone <= 4; zone++)
        {
            Host.Command("touch Tr" + zone);
            // Calling the wave method again through reflection must add nothing, and the trigger
            // must no longer be touchable, so each wave spawns once.
            typeof(GameManager).GetMethod("Trigger" + zone).Invoke(Manager, null);
            Assert.StartsWith("nothing tagged", Host.Command("touch Tr" + zone));
            // Totals after each wave: nets 1, 3, 6, 10 (wave k adds k), plastic 5, 11, 18, 26
            // (wave k adds k + 4) and food 6 per wave, 24 in all.
            int nets = zone * (zone + 1) / 2;
            Assert.Equal((nets, nets + 4 * zone, 6 * zone), (All<Enemy1>("Net").Length, All<Plastic>("Plastic").Length, All<Food>("Food").Length));
            var spawned = All<Food>("Food").Select(f => f.spawnPoint).Concat(All<Plastic>("Plastic").Select(p => p.spawnPoint))
                .Concat(All<Enemy1>("Net").Select(e => (Vector3)e.spawnPoint)).ToList();
            var (left, right, bottom, top) = areas[zone - 1];
            // Points already seen belong to earlier waves and are skipped; Except compares exact
            // coordinates.
            Assert.All(spawned.Except(seen), p => Assert.True(p.x >= left && p.x <= right && p.y >= bottom && p.y <= top, p.ToString()));
            seen = spawned;
        }
    }

    [Fact]
    public void NetsChaseTheTurtleInRangeAndGoHomeOutOfIt()
    {
        Host.Command("touch Tr1");
        var net = All<Enemy1>("Net")[0];
        // The turtle stands at the origin, so the net starts 4 units off; one second later the gap
        // is 2, with a negative x scale while it moves left toward the turtle.
        net.transform.position = new Vector3(4, 0);
        Host.Command("run 50");
        Assert.Equal((2, -1.5f), (MathF.Round(Vector3.Distance(net.transform.position, Turtle.position), 3), net.transform.localScale.x));
        // At x −40 the turtle is out of reach, so the net heads back toward its spawn point,
        // gaining 2 units in a second, with its scale turned positive.
        net.transform.position = new Vector3(-40, net.spawnPoint.y);
        Host.Command("run 50");
        Assert.Equal((-38, 1.5f), (MathF.Round(net.transform.position.x, 3), net.transform.localScale.x));
    }

    [Fact]
    public void ANetCatchesTheTurtle()
    {
        Host.Command("touch Tr1");
        // Contact with a net loads scene 2, the loss, within the touch's own frame.
        Host.Command("touch Net");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void FoodAndPlasticDriftBetweenRandomPointsInTheirBox()
    {
        Host.Command("touch Tr1");
        // dynamic lets Food and Plastic be read alike through their spawnPoint and newPoint
        // fields.
        var drifters = All<Food>("Food").Concat<dynamic>(All<Plastic>("Plastic")).ToList();
        var targets = drifters.Select(_ => new HashSet<Vector3>()).ToList();
        var paces = new List<float>();
        for (int second = 0; second < 60; second++)
        {
            var before = drifters.Select(d => (Vector3)d.transform.position).ToList();
            Host.Command("run 50");
            for (int i = 0; i < drifters.Count; i++)
            {
                Vector3 spawn = drifters[i].spawnPoint, target = drifters[i].newPoint, at = drifters[i].transform.position;
                paces.Add(Vector3.Distance(before[i], at));
                foreach (var offset in new[] { target - spawn, at - spawn })
                    Assert.True(offset.x >= -2 && offset.x <= 1 && offset.y >= -2 && offset.y <= 1, offset.ToString());
                targets[i].Add(target);
            }
        }
        // The largest move in any one second is 0.2, the pace of the drift.
        Assert.Equal(0.2f, paces.Max(), 3);
        // Over 60 seconds every drifter must have picked more than one target.
        Assert.All(targets, t => Assert.True(t.Count > 1));
    }

    [Fact]
    public void CameraClosesATenthOfItsGapEachFrame()
    {
        var camera = GameObject.Find("Main Camera").transform;
        var from = camera.position;
        Host.Command("run 1 D");
        // The camera should end at 0.9 of its old position plus 0.1 of the turtle's shifted one
        // unit nearer in z: from z −10 that gives −9.1.
        var goal = from * 0.9f + (Turtle.position + new Vector3(0, 0, -1)) * 0.1f;
        Assert.True(Vector3.Distance(goal, camera.position) < 1e-5, camera.position.ToString());
    }

    [Fact]
    public void StarvingLoses()
    {
        // 5010 frames are 100.2 s; hunger reaches 0 and stays there, and the loss scene loads.
        Host.Command("run 5010");
        Assert.Equal((2, 0f), (Scene, Player.hunger));
    }

    [Fact]
    public void HalfTheFoodTurnsTheOverlayGreenAndExactlyAllOfItWins()
    {
        // All four waves spawn, 24 food in all.
        for (int zone = 1; zone <= 4; zone++)
            Host.Command("touch Tr" + zone);
        // Eleven eaten is under half of 24 and leaves the overlay not yet green; the twelfth makes
        // half and turns it green.
        Eat(11);
        Assert.Equal(default, Overlay);
        Eat(1);
        Assert.Equal(Color.green, Overlay);
        // A count of 25 passes 24 and does not win, so the scene stays 1; from 23, one more meal
        // makes exactly 24 and loads scene 3.
        Manager.food = 25;
        Host.Command("run 1");
        Assert.Equal(1, Scene);
        Manager.food = 23;
        Eat(1);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void AmbientSoundPlaysOnceWhenTheGameStarts()
    {
        Host.Command("run 10");
        // Splitting on the marker gives one piece more than it occurs, so two pieces mean the
        // ambient sound played exactly once in ten frames.
        Assert.Equal(2, output.ToString().Split("Sound: ambient").Length);
    }
}
