// Example host: does the Unity editor's part. It builds each scene's objects in code, runs frames of the stand-in with the keys typed on standard input, and prints the visible scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code and drives frames from console lines; Main is the console loop, and
/// the tests call Register as well.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each input line is one command: a number sets how many frames to run, and each key name, in
    /// any case, is held for all of them; the visible objects are printed afterwards. For "d 50"
    /// the player holds D for 50 frames. The loop ends when input closes or a frame calls
    /// Application.Quit.
    /// </summary>
    public static void Main()
    {
        Register();
        // Register must run first, because LoadScene looks the name up in SceneManager.scenes and
        // an unknown name throws.
        SceneManager.LoadScene("Title", LoadSceneMode.Single);
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            var keys = new List<KeyCode>();
            // With no number, one frame runs. With several numbers, the last one wins. Zero or a
            // negative number runs no keyed frame.
            int frames = 1;
            string unknown = null;
            // Empty entries are dropped, so repeated spaces do no harm, and an empty line just
            // runs one keyless frame plus the release frame.
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                if (int.TryParse(word, out int n))
                    frames = n;
                else if (Enum.TryParse(word, true, out KeyCode key))
                    keys.Add(key);
                else
                    unknown = word;
            // One unrecognised word discards the whole line: no frame runs, and the message is the
            // only output.
            if (unknown != null)
            {
                Console.WriteLine("unknown key: " + unknown);
                continue;
            }
            // Stops early when a frame quits the game, so no keyed frames run after Escape.
            for (int i = 0; i < frames && Application.isPlaying; i++)
                Engine.Frame(keys.ToArray());
            // This keyless frame releases the keys. Without it, the same key on the next line
            // would still count as held, and GetKeyDown would not see a new press.
            Engine.Frame();
            // Lists every active object in creation order, with its position to two places and
            // then its Text if it has one; an object without Text ends its line with a blank.
            foreach (var obj in GameObject.all)
                if (obj.activeSelf)
                    Console.WriteLine($"{obj.name} ({obj.transform.position.x:0.00}, {obj.transform.position.y:0.00}) {obj.GetComponent<Text>()?.text}");
            Console.WriteLine();
        }
    }

    /// <summary>
    /// Scene builders are keyed by the names that the scripts and tests load; loading a name not
    /// set here throws.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["Title"] = Title;
        SceneManager.scenes["SampleScene"] = SampleScene;
    }

    /// <summary>
    /// Both panels start active; the tests expect main to be hidden and GameHelp shown after the
    /// first key press.
    /// </summary>
    static void Title()
    {
        var change = new GameObject("Title").AddComponent<SceneChange>();
        change.gameObject.AddComponent<ExitGame>();
        change.main = new GameObject("main");
        change.GameHelp = new GameObject("GameHelp");
    }

    /// <summary>
    /// Objects are created in this order, and the engine visits their scripts in the same order
    /// each frame, so the manager's scripts run before those of the score, the birds and the
    /// player.
    /// </summary>
    static void SampleScene()
    {
        var manager = new GameObject("GameManager");
        manager.AddComponent<ExitGame>();
        var timer = manager.AddComponent<SceneTimer>();
        timer.warning = new GameObject("warning");
        // Prefabs stay out of the scene list, so only their clones run, collide or appear in the
        // printout.
        timer.warning_sound = Prefab("WarningSound");
        timer.bird_sound = Prefab("BirdSound");
        var score = new GameObject("Score").AddComponent<ShitCount>();
        score.targetText = score.gameObject.AddComponent<Text>();
        score.targetText.text = "0";
        var count = new GameObject("Countdown").AddComponent<TimeCount>();
        count.time_UI = count.gameObject.AddComponent<Text>();
        count.time_UI.text = "60";
        count.targetUI = new GameObject("Win");

        // Instantiate copies each component field by field, so every clone keeps mass 10, the 0.3
        // by 0.3 collider and the same dead_audio prefab.
        var shit = Prefab("Shit");
        shit.AddComponent<ShitMove>();
        shit.AddComponent<ShitCollision>().dead_audio = Prefab("DeadSound");
        shit.AddComponent<Rigidbody2D>().mass = 10;
        shit.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);

        var create = manager.AddComponent<CreateBird>();
        var birds = new BirdControl[3];
        for (int i = 0; i < 3; i++)
        {
            // Only bird1 starts active. All three share the start point (0, 4) and the flight box
            // of x -8..8 and y 2..4; the tests check bird1's height against that box.
            var bird = new GameObject("bird" + (i + 1)) { tag = "Bird", activeSelf = i == 0 };
            bird.transform.position = new Vector3(0, 4, 0);
            birds[i] = bird.AddComponent<BirdControl>();
            birds[i].Shit = shit;
            birds[i].anim = bird.AddComponent<Animator>();
            birds[i].x_left = -8;
            birds[i].x_right = 8;
            birds[i].y_down = 2;
            birds[i].y_up = 4;
            // A gravity scale of 0 keeps the engine from adding 9.81 per second of fall to a bird,
            // which otherwise stays a dynamic body.
            bird.AddComponent<Rigidbody2D>().gravityScale = 0;
            bird.AddComponent<Collider2D>();
        }
        create.bird1 = birds[0];
        create.bird2 = birds[1];
        create.bird3 = birds[2];

        var player = new GameObject("Player");
        player.transform.position = new Vector3(0, -2, 0);
        var control = player.AddComponent<PlayerControl>();
        control.anim = player.AddComponent<Animator>();
        control.LoseUI = new GameObject("LoseUI");
        control.birdMgr = create;
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<Collider2D>();

        var ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, -4, 0);
        // The ground has no Rigidbody2D, and the engine reports a contact only when one of the
        // pair has one, so the ground meets falling poop but never a wall. Its 40 by 1 box at y -4
        // reaches up to -3.5.
        ground.AddComponent<RecycleRegion>();
        ground.AddComponent<Collider2D>().size = new Vector2(40, 1);
        // Each wall is 1 wide, so its inner face sits at x ±8, the same as the birds' x bounds.
        foreach (float x in new[] { -8.5f, 8.5f })
        {
            var wall = new GameObject("Wall");
            wall.transform.position = new Vector3(x, 0, 0);
            wall.AddComponent<WallCollision>();
            wall.AddComponent<Collider2D>().size = new Vector2(1, 20);
        }

        var car = new GameObject("Car");
        car.transform.position = new Vector3(-8, -3, 0);
        // Kinematic makes the engine move the car by its velocity with no gravity or forces. The
        // car has no collider, so nothing touches it.
        car.AddComponent<CarMove>().flag = true;
        car.AddComponent<CarRotation>();
        car.AddComponent<SpriteRenderer>();
        car.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
    }

    /// <summary>
    /// Makes an object outside GameObject.all. The engine never updates or collides it, and
    /// LoadScene does not destroy it. Instantiate gives the scene copies named with "(Clone)"
    /// appended.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        GameObject.all.Remove(prefab);
        return prefab;
    }
}
