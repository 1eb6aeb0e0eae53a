/*
 * Drives the stub engine frame by frame from a fresh SampleScene load and checks the game's rules
 * through what the scripts leave on objects: positions, velocities, Text contents, active flags,
 * animator values and clone names. Each frame is 0.02 s while Time.timeScale is 1, so 50 frames
 * make one second; the timing ranges allow about one frame of slack. Engine time, input, the
 * object list and several script fields are static, so the constructor resets what it can before
 * each test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this resets static flags that an earlier test
    /// may have changed and reloads the scene, which destroys whatever that test left in
    /// GameObject.all.
    /// </summary>
    public GameTests()
    {
        Time.timeScale = 1;
        PlayerControl.dead = false;
        Application.isPlaying = true;
        Program.Register();
        SceneManager.LoadScene("SampleScene", LoadSceneMode.Single);
    }

    /// <summary>
    /// Every frame gets the same keys, so a key counts as newly down only in the first frame of a
    /// run that follows a run without it.
    /// </summary>
    static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(keys);
    }

    /// <summary>
    /// Searches only the scene list, so destroyed objects and prefabs give null and clones are
    /// found with "(Clone)" appended; with two walls it returns the first, at x -8.5.
    /// </summary>
    static GameObject Find(string name) => GameObject.all.Find(o => o.name == name);
    static PlayerControl Player => Find("Player").GetComponent<PlayerControl>();
    static BirdControl Bird1 => Find("bird1").GetComponent<BirdControl>();
    static string Score => Find("Score").GetComponent<Text>().text;

    /// <summary>
    /// One frame first lets every script start at the built positions; moving the player to x 100
    /// afterwards keeps falling poop from hitting it.
    /// </summary>
    static void MovePlayerAway()
    {
        Run(1);
        Find("Player").transform.position = new Vector3(100, -2, 0);
    }

    [Fact]
    public void TwoKeyPressesLeaveTheTitleForTheGame()
    {
        SceneManager.LoadScene("Title", LoadSceneMode.Single);
        // The keyless frame makes the later D a second fresh press.
        Run(1, KeyCode.Space);
        Run(1);
        Assert.False(Find("main").activeSelf);
        Assert.True(Find("GameHelp").activeSelf);
        Run(1, KeyCode.D);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void EscapeQuitsInTheGameAndInTheTitle()
    {
        Run(1, KeyCode.Escape);
        Assert.False(Application.isPlaying);
        Application.isPlaying = true;
        SceneManager.LoadScene("Title", LoadSceneMode.Single);
        Run(1, KeyCode.Escape);
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void DAndAMoveThePlayerAtForceAndNoKeyStopsIt()
    {
        // 50 frames of D make one second, so ending at x 6 from 0 is an average of 6 units per
        // second; the keyless frame that follows must leave the speed at 0.
        Run(50, KeyCode.D);
        Run(1);
        Assert.Equal(6, Find("Player").transform.position.x, 2);
        Assert.Equal(0, Player.anim.floats["speed"]);
        Run(1, KeyCode.A);
        Assert.Equal(-6, Player.anim.floats["speed"]);
    }

    [Fact]
    public void Bird1FliesFacingItsWayAndDropsFasterAfter12Seconds()
    {
        MovePlayerAway();
        var bird = Bird1;
        var drops = new List<float>();
        // Steps to 20.1 s on SceneTimer's clock and records the time of each frame in which
        // bird1's pool grew.
        while (SceneTimer.time_cnt < 20.1f)
        {
            int count = bird.shitPool.Count;
            float x = bird.transform.position.x;
            Run(1);
            Assert.Equal(bird.transform.position.x > x ? 1 : -1, bird.anim.floats["speed"]);
            Assert.InRange(bird.transform.position.y, 2, 4);
            if (bird.shitPool.Count > count)
                drops.Add(SceneTimer.time_cnt);
        }
        // The first drop must come within about one frame after 3 s; the gap that crosses 12 s is
        // not checked, since it may mix both rates.
        Assert.InRange(drops[0], 3, 3.03f);
        for (int i = 1; i < drops.Count; i++)
            if (drops[i] < 12)
                Assert.InRange(drops[i] - drops[i - 1], 0.99f, 3.03f);
            else if (drops[i - 1] > 12.03f)
                Assert.InRange(drops[i] - drops[i - 1], 0.49f, 1.03f);
        Assert.False(PlayerControl.dead);
        Assert.True(Find("bird2").activeSelf);
    }

    [Fact]
    public void PoopIsPushedSidewaysAtRandomAndFalls()
    {
        var first = Object.Instantiate(Bird1.Shit);
        var second = Object.Instantiate(Bird1.Shit);
        first.transform.position = second.transform.position = new Vector3(0, 10, 0);
        Run(10);
        // Ten frames are 0.2 s, and gravity alone gives -9.81 × 0.2 = -1.962 for y, which falls
        // inside the range; the two random x velocities must differ.
        var velocity = first.GetComponent<Rigidbody2D>().velocity;
        Assert.InRange(velocity.y, -2.01f, -1.86f);
        Assert.NotEqual(velocity.x, second.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void PoopReachingTheGroundIsDestroyedAndScores()
    {
        var shit = Object.Instantiate(Bird1.Shit);
        // The ground reaches up to y -3.5 and a poop is 0.3 tall, so contact starts below y -3.35,
        // which is 0.15 under this start.
        shit.transform.position = new Vector3(5, -3.2f, 0);
        Run(10);
        Assert.True(shit == null);
        Assert.Equal("1", Score);
    }

    [Fact]
    public void PoopOnThePlayerLosesAndFreezesTime()
    {
        var player = Find("Player");
        // Parenting the clone to the player places it on the player, so physics in the first frame
        // already reports the hit.
        Object.Instantiate(Bird1.Shit, player.transform);
        Run(2);
        Assert.NotNull(Find("DeadSound(Clone)"));
        Assert.True(Player.LoseUI.activeSelf);
        Assert.Equal(RigidbodyType2D.Static, player.GetComponent<Rigidbody2D>().bodyType);
        Assert.Contains("dead", Player.anim.triggers);
        var bird = Bird1.transform.position;
        float time = SceneTimer.time_cnt;
        // 100 more frames must leave the timer and bird1 exactly where they were.
        Run(100);
        Assert.Equal(time, SceneTimer.time_cnt);
        Assert.Equal(bird, Bird1.transform.position);
    }

    [Fact]
    public void SpaceWhileDeadRestartsTheRound()
    {
        MovePlayerAway();
        // 1050 frames are 21 s on the engine clock, past the point where the flight test expects
        // bird2; the poop added to the pool lands on the player in the next frame.
        Run(1050);
        Bird1.shitPool.Add(Object.Instantiate(Bird1.Shit, Find("Player").transform));
        Run(1);
        Run(1, KeyCode.Space);
        Assert.Equal("0", Score);
        Assert.False(Find("bird2").activeSelf);
        Assert.Null(Find("Shit(Clone)"));
        Assert.Equal(new Vector3(0, -2, 0), Find("Player").transform.position);
        Assert.False(Player.LoseUI.activeSelf);
        MovePlayerAway();
        var drops = new List<float>();
        while (SceneTimer.time_cnt < 11)
        {
            Run(1);
            // Counting against the list assumes the restart emptied the pool, so each growth after
            // it is one new drop.
            if (Bird1.shitPool.Count > drops.Count)
                drops.Add(SceneTimer.time_cnt);
        }
        Assert.InRange(drops[0], 3, 3.03f);
        for (int i = 1; i < drops.Count; i++)
            Assert.InRange(drops[i] - drops[i - 1], 0.97f, 3.03f);
    }

    [Fact]
    public void WarningShowsFrom15To21SecondsWithItsSounds()
    {
        MovePlayerAway();
        var warning = Find("warning");
        // With the frame from MovePlayerAway this makes 746 frames, or 14.92 s, with no warning
        // sound yet; the later checks come at 756 frames (15.12 s), 956 frames (19.12 s) and 1056
        // frames (21.12 s).
        Run(745);
        Assert.Null(Find("WarningSound(Clone)"));
        Run(10);
        Assert.True(warning.activeSelf);
        Assert.NotNull(Find("WarningSound(Clone)"));
        Run(200);
        Assert.NotNull(Find("BirdSound(Clone)"));
        Run(100);
        Assert.False(warning.activeSelf);
    }

    [Fact]
    public void CountdownReachesZeroShowsTheWinPanelAndStops()
    {
        MovePlayerAway();
        var text = Find("Countdown").GetComponent<Text>();
        // 51 frames (1.02 s) must show 59, and 3051 frames (61.02 s) must show 0 and set the time
        // scale to 0.
        Run(50);
        Assert.Equal("59", text.text);
        Run(3000);
        Assert.Equal("0", text.text);
        Assert.True(Find("Win").activeSelf);
        Assert.Equal(0, Time.timeScale);
        // The scale is restored by hand so that the 100 frames really advance; the text must still
        // read 0.
        Time.timeScale = 1;
        Run(100);
        Assert.Equal("0", text.text);
    }

    [Fact]
    public void WallReversesAndDoublesOnlyABirdsXVelocity()
    {
        var box = new GameObject("Box").AddComponent<Rigidbody2D>();
        box.gameObject.AddComponent<Collider2D>();
        box.gravityScale = 0;
        // Both bodies start inside the first wall, so one step reports both contacts; the box has
        // no script and stands for a body that is not a bird.
        box.transform.position = Bird1.transform.position = Find("Wall").transform.position;
        box.velocity = Bird1.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        Run(1);
        Assert.Equal(-2, Bird1.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1, box.velocity.x);
    }

    [Fact]
    public void CarDrivesRightFadesInAndTurns()
    {
        var car = Find("Car");
        // After 50 frames, or one second, the car must have moved from x -8 to -7.02, reached
        // alpha 0.05 and turned 50 degrees about z.
        Run(50);
        Assert.Equal(-7.02, car.transform.position.x, 2);
        Assert.Equal(0.05, car.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Equal(50, car.transform.eulerAngles.z, 2);
    }
}
