// Does Unity's part for the game: builds the scenes that the scripts expect, holds keys, reports
// contacts and runs frames, from commands typed one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // quit turns true when Application.quitting fires; the loop checks it before each read, so
        // no line after the one that quit is read.
        bool quit = false;
        Application.quitting += () => quit = true;
        Boot();
        // Stops at end of input, where ReadLine gives null, or once quit is set; each command's
        // reply is written on its own line.
        for (string line; !quit && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Command(line));
    }

    /// <summary>Fills the build settings (0 menu, 1 game, 2 loss, 3 win) and loads the menu.</summary>
    public static void Boot()
    {
        // Clearing first lets Boot run again, as a test does, without adding a second set of
        // builders; a scene's build index is its place in this list.
        Engine.scenes.Clear();
        Engine.scenes.AddRange(new Action[] { Menu, Game, () => Console.WriteLine("Scene 2: loss"), () => Console.WriteLine("Scene 3: win") });
        // LoadScene only marks the scene; Engine.Run builds it at the end of the frame, so this
        // one frame leaves the menu built but its behaviours not yet started.
        SceneManager.LoadScene(0);
        Engine.Run(1);
    }

    static void Menu() => new GameObject("Menu").AddComponent<MainMenu>();

    static void Game()
    {
        Add<CameraFollow>("Main Camera").transform.position = new Vector3(0, 0, -10);
        var player = Add<Player>("TurtleBoi", "Player");
        // The turtle sits under TurtleParent, whose position adds to its own; setting the parent
        // after creation keeps the turtle where it stands, at the origin.
        player.PlayerParent = new GameObject("TurtleParent");
        player.transform.parent = player.PlayerParent.transform;
        // Status reads the facing from the sign of this x scale, so 1.66 means right.
        player.transform.localScale = new Vector3(1.66f, 1.66f, 1);
        var manager = Add<GameManager>("GameManager");
        // Each net, plastic and food template is made in the scene and then taken out by
        // Engine.Prefab, so it gets no frames and is never found by tag; only clones made by
        // Instantiate join the scene.
        manager.enemy1Prefab = Engine.Prefab(Add<Enemy1>("Net", "Net").gameObject);
        manager.plasticPrefab = Engine.Prefab(Add<Plastic>("Plastic", "Plastic").gameObject);
        manager.foodPrefab = Engine.Prefab(Add<Food>("Food", "Food").gameObject);
        manager.BGOverlay = Add<Renderer>("BGOverlay").gameObject;
        // Each trigger stands in the area that its wave spawns in.
        manager.trigger1 = Trigger("Tr1", -10, 7);
        manager.trigger2 = Trigger("Tr2", 10, 7);
        manager.trigger3 = Trigger("Tr3", -10, -17);
        manager.trigger4 = Trigger("Tr4", 10, -17);
        // Each sound object gets its AudioSource on itself and a clip that exists only for its
        // name, which AudioSource.Play prints after "Sound: ".
        var bite = Add<FoodAudioScript>("AudioObjectFood");
        (bite.ambientSource1, bite.ambientClip1) = Sound(bite, "bite");
        var plastic = Add<PlasticAudioScript>("AudioObjectPlas");
        (plastic.ambientSource1, plastic.ambientClip1) = Sound(plastic, "plastic");
        var ambient = Add<AudioScript>("AudioObjectAmbient");
        (ambient.ambientSource1, ambient.ambientClip1) = Sound(ambient, "ambient");
        // Status prints this Text's text; ScoreScript lives on the same object.
        Add<Text>("HUD").gameObject.AddComponent<ScoreScript>();
    }

    /// <summary>
    /// The object joins the loaded scene as it is constructed; the default tag matches GameObject's
    /// own default.
    /// </summary>
    static T Add<T>(string name, string tag = "Untagged") where T : Component, new() => new GameObject(name) { tag = tag }.AddComponent<T>();
    static (AudioSource, AudioClip) Sound(Component script, string clip) => (script.gameObject.AddComponent<AudioSource>(), new AudioClip { name = clip });

    static GameObject Trigger(string tag, float x, float y)
    {
        var trigger = new GameObject("Trigger " + tag) { tag = tag };
        trigger.transform.position = new Vector3(x, y);
        return trigger;
    }

    /// <summary>Carries out one command (play, quit, run N [KEYS], touch TAG) and tells what a player would see.</summary>
    public static string Command(string line)
    {
        // Appending an empty word keeps words[1] and words[2] in range: "run 5" becomes run, 5 and
        // an empty key list, and a blank line becomes a single empty word that reaches default.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        // Only the menu scene has an object named Menu, so in other scenes play and quit fall
        // through to default.
        var menu = GameObject.Find("Menu")?.GetComponent<MainMenu>();
        switch (words[0])
        {
            case "play" when menu != null:
                menu.PlayGame();
                break;
            case "quit" when menu != null:
                menu.QuitGame();
                break;
            // A count that does not parse, as in "run x", also falls to default.
            case "run" when int.TryParse(words[1], out var frames):
                // Keys are upper-cased and filtered to W, A, S and D, so "run 3 dq" holds only D;
                // they stay held for all the frames and are released after.
                Engine.keys.UnionWith(words[2].ToUpperInvariant().Where("WASD".Contains).Select(key => Enum.Parse<KeyCode>(key.ToString())));
                Engine.Run(frames);
                Engine.keys.Clear();
                return Status();
            // The guarded case performs the touch; when nothing was found it falls to the plain
            // touch case below, which only reports.
            case "touch" when Touch(words[1]):
                break;
            case "touch":
                return "nothing tagged " + words[1] + " to touch";
            default:
                return "unknown here: " + line;
        }
        // play, quit and a touch get one frame, so a scene load they asked for happens and
        // reactions to the contact run before the status is built.
        Engine.Run(1);
        return Status();
    }

    /// <summary>The turtle and the nearest active object with the tag touch: both get OnCollisionEnter2D, as from Unity's physics.</summary>
    static bool Touch(string tag)
    {
        // With no turtle, as outside the game scene, other is null and the touch fails; otherwise
        // the active object with the tag nearest the turtle is chosen.
        var turtle = GameObject.Find("TurtleBoi");
        var other = turtle == null ? null : GameObject.FindGameObjectsWithTag(tag)
            .OrderBy(o => Vector3.Distance(o.transform.position, turtle.transform.position)).FirstOrDefault();
        if (other == null)
            return false;
        // Each side gets a Collision2D naming the other, the turtle first.
        turtle.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        other.SendMessage("OnCollisionEnter2D", new Collision2D(turtle));
        return true;
    }

    static string Status()
    {
        // Outside the game scene the status is just the scene index.
        var status = "scene " + SceneManager.GetActiveScene().buildIndex;
        var turtle = GameObject.Find("TurtleBoi")?.transform;
        if (turtle == null)
            return status;
        var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // For a rotation about z alone, z is sin(θ/2) and w is cos(θ/2), so twice their atan2
        // gives θ in degrees: a 30° tilt has z ≈ 0.259 and w ≈ 0.966, atan2 gives 15°, doubled 30.
        double tilt = 2 * Math.Atan2(turtle.rotation.z, turtle.rotation.w) * 180 / Math.PI;
        return status + $" | turtle {turtle.position} facing {(turtle.localScale.x > 0 ? "right" : "left")} tilt {tilt:F0}"
            + $" | {GameObject.Find("HUD").GetComponent<Text>().text} | food eaten {manager.food}"
            + $" | overlay {manager.BGOverlay.GetComponent<Renderer>().material.GetColor("_Color")}"
            + $" | nets {Count("Net")} plastic {Count("Plastic")} food {Count("Food")} | camera {GameObject.Find("Main Camera").transform.position}";
    }

    /// <summary>
    /// Counts only active objects still in the scene, so templates taken out as prefabs are not
    /// counted.
    /// </summary>
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
}
