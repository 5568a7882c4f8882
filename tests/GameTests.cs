using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// One test a job, through the scenes that the example lays out. The engine stand-in is one
/// static world, so the tests of this class run one after another.
/// </summary>
public class GameTests
{
    const float Frame = 1 / 60f;
    readonly StringWriter _output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so registration, seeding and the redirect repeat
    /// per test. SetOut is process-wide, so engine and sound output lands in this test's writer.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        Random.InitState(1);
        Console.SetOut(_output);
    }

    static GlobalVars Vars => GameObject.Find("GlobalVars").GetComponent<GlobalVars>();

    static Transform Player => GameObject.Find("Player").transform;

    static CustomCharText Score => GameObject.Find("Score").GetComponent<CustomCharText>();

    static Transform[] Children(string name)
    {
        Transform parent = GameObject.Find(name).transform;
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) {
            Engine.Step(Frame);
        }
    }

    /// <summary>
    /// One frame is both needed and the limit, because the engine clears pressed keys at the end of
    /// every Step.
    /// </summary>
    static void Tap()
    {
        Engine.Press("Space");
        Run(1);
    }

    /// <summary>
    /// A fresh GameScene, without the GlobalVars that an earlier test kept.
    /// </summary>
    static void Load()
    {
        if (GameObject.Find("GlobalVars") != null) {
            Object.Destroy(GameObject.Find("GlobalVars"));
        }
        // The destroy is only queued, and this frame removes it, so the scene loaded next lays out
        // the only GlobalVars.
        Run(1);
        SceneManager.LoadScene("GameScene");
        // The layout runs at the start of this frame, and its active behaviours get Awake, Start
        // and one Update in the same frame.
        Run(1);
    }

    static void Leave(string tag)
    {
        GameObject gate = new GameObject("Gate") { tag = tag };
        Collider2D box = gate.AddComponent<Collider2D>();
        box.size = new Vector2(4, 4);
        box.isTrigger = true;
        // Overlapping the player for one frame records the pair with no message, since one box is
        // a trigger. Moving the gate far off on the next frame sends OnTriggerExit2D to the player
        // and the gate. The gate itself stays in the scene until the next load.
        gate.transform.position = Player.position;
        Run(1);
        gate.transform.position = new Vector3(0, 1000);
        Run(1);
    }

    static void LeaveDestroyer(Transform mover)
    {
        // The destroyer is 1000 high, so matching its x overlaps at any y within 500 of 0. At x
        // -400, the gap of 160 doubled is 320, which exceeds 20 plus the widest mover, 80, so the
        // next frame sends the exit.
        mover.position = new Vector3(GameObject.Find("ObstaclesDestroyer").transform.position.x, mover.position.y);
        Run(1);
        mover.position = new Vector3(-400, mover.position.y);
        Run(1);
    }

    [Fact]
    public void LeavingTheIntroLoadsGameScene()
    {
        SceneManager.LoadScene("Intro");
        // The first frame lays out Intro, and its one-second state ends near frame 60, so
        // GameScene is active by frame 70 but not by 50.
        Run(50);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Run(20);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ATapStartsTheRoundAndHidesThePrompt()
    {
        Load();
        Vector3 player = Player.position;
        Vector3 obstacle = Children("Obstacles")[0].position;
        Run(30);
        Assert.Equal(player, Player.position);
        Assert.Equal(obstacle, Children("Obstacles")[0].position);
        Assert.True(GameObject.Find("Start").GetComponent<SpriteRenderer>().enabled);
        Tap();
        Assert.True(Vars.gameStarted);
        Assert.False(GameObject.Find("Start").GetComponent<SpriteRenderer>().enabled);
        // Reloading without Load keeps the GlobalVars object, so the prompt is expected to stay
        // hidden in the new scene.
        SceneManager.LoadScene("GameScene");
        Run(1);
        Assert.False(GameObject.Find("Start").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void GravityPullsThePlayerDownAndATapSendsItUp()
    {
        Load();
        Tap();
        float y = Player.position.y;
        Run(10);
        Assert.True(Player.position.y < y);
        Assert.DoesNotContain("jump", _output.ToString());
        Tap();
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Contains("[sound] jump", _output.ToString());
    }

    [Fact]
    public void LeavingAScoreTriggerCountsAndShowsCentredGlyphs()
    {
        Load();
        // An exit from an untagged trigger must not count; only the Score tag does.
        Leave("Untagged");
        Assert.Equal("0", Score.text);
        for (int i = 0; i < 10; i++) {
            Leave("Score");
        }
        // One more frame lets the glyphs follow the text: two glyphs of width 12, centred on the
        // score's x of 0, sit at -6 and 6.
        Run(1);
        Assert.Equal("10", Score.text);
        Assert.Equal(new[] { "1", "0" }, Children("Score").Select(glyph => glyph.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal(new[] { -6f, 6f }, Children("Score").Select(glyph => glyph.position.x));
    }

    [Fact]
    public void ACollisionEndsTheRound()
    {
        Load();
        Tap();
        Run(60);
        Assert.True(Vars.gameOver);
        Assert.Contains("[sound] lose", _output.ToString());
        Assert.NotNull(GameObject.Find("RestartMenu"));
        Vector3 player = Player.position;
        Vector3 obstacle = Children("Obstacles")[0].position;
        Run(10);
        Assert.Equal(player, Player.position);
        Assert.Equal(obstacle, Children("Obstacles")[0].position);
    }

    [Fact]
    public void ObstaclesScrollBobAndAreReplaced()
    {
        Load();
        // The four obstacles start 180 apart, and after one is replaced the newest is expected 180
        // beyond its neighbour.
        Assert.Equal(new[] { 180f, 360f, 540f, 720f }, Children("Obstacles").Select(obstacle => obstacle.position.x));
        Tap();
        Transform first = Children("Obstacles")[0];
        Rigidbody2D body = first.GetComponent<Rigidbody2D>();
        // The -60 matches the scrollSpeed of 60 set on GlobalVars. The bob speed then follows the
        // score, 20 at 70 and 180/3.5, about 51.4, at 300, and is expected to point up at y -80
        // and down at y 94.
        Assert.Equal(-60, body.velocity.x);
        Assert.Equal(0, body.velocity.y);
        Score.text = "70";
        Run(1);
        Assert.Equal(20, Math.Abs(body.velocity.y), 3);
        Score.text = "300";
        Run(1);
        Assert.Equal(180 / 3.5f, Math.Abs(body.velocity.y), 3);
        first.position = new Vector3(first.position.x, -80);
        Run(1);
        Assert.True(body.velocity.y > 0);
        first.position = new Vector3(first.position.x, 94);
        Run(1);
        Assert.True(body.velocity.y < 0);
        LeaveDestroyer(first);
        Transform[] obstacles = Children("Obstacles");
        Assert.DoesNotContain(first, obstacles);
        Assert.Equal(4, obstacles.Length);
        Assert.Equal(obstacles[2].position.x + 180, obstacles[3].position.x);
    }

    [Fact]
    public void CloudRowsKeepTwelveInTheirBandsAndScrollOnlyInTheRound()
    {
        Load();
        foreach ((string row, float low, float high) in new[] { ("LowerClouds", -20f, 60f), ("UpperClouds", 100f, 180f) }) {
            Transform first = Children(row)[0];
            LeaveDestroyer(first);
            Assert.DoesNotContain(first, Children(row));
            Assert.Equal(12, Children(row).Length);
            Assert.All(Children(row), cloud => Assert.InRange(cloud.position.y, low, high));
        }
        Rigidbody2D body = Children("LowerClouds")[0].GetComponent<Rigidbody2D>();
        Assert.Equal(0, body.velocity.x);
        Tap();
        Run(1);
        // The 15 is the scroll speed of 60 divided by the cloud's speedDivider of 4, checked one
        // frame after the tap.
        Assert.Equal(-60 / 4f, body.velocity.x);
    }

    [Fact]
    public void SceneryScrollsAndLoopsOnItsRow()
    {
        Load();
        Tap();
        Run(1);
        Transform tile = Children("Scenery").Single();
        Assert.Equal(-30, tile.GetComponent<Rigidbody2D>().velocity.x);
        LeaveDestroyer(tile);
        Transform next = Children("Scenery").Single();
        Assert.InRange(next.position.x, 160, 199);
        Assert.Equal(-120, next.position.y);
    }

    [Fact]
    public void FogScrollsOnlyInTheRound()
    {
        Load();
        Material fog = GameObject.Find("Fog").GetComponent<MeshRenderer>().material;
        Run(10);
        Assert.Equal(0, fog.mainTextureOffset.x);
        Tap();
        Run(10);
        float offset = fog.mainTextureOffset.x;
        Assert.True(offset > 0);
        // Setting gameOver directly, with no collision, is expected to freeze the offset.
        Vars.gameOver = true;
        Run(10);
        Assert.Equal(offset, fog.mainTextureOffset.x);
    }

    [Fact]
    public void TheMenuSavesAHigherScoreAndShowsTargetAndRank()
    {
        // The prefs file beside the program outlives runs, so the best score is reset to 0 first;
        // the later 10 must not replace the saved 65.
        PlayerPrefs.SetInt("Highscore", 0);
        Load();
        Tap();
        Run(60);
        Assert.Equal("10", GameObject.Find("TargetText").GetComponent<CustomCharText>().text);
        Assert.Null(GameObject.Find("Rank").GetComponent<SpriteRenderer>().sprite);
        Score.text = "65";
        Run(1);
        Score.text = "10";
        Run(1);
        Assert.Equal(65, PlayerPrefs.GetInt("Highscore"));
        Assert.Equal("65", GameObject.Find("HighscoreText").GetComponent<CustomCharText>().text);
        Assert.Equal("80", GameObject.Find("TargetText").GetComponent<CustomCharText>().text);
        Assert.Equal("Rank_2", GameObject.Find("Rank").GetComponent<SpriteRenderer>().sprite.name);
        Score.text = "150";
        Run(1);
        Score.text = "250";
        Run(1);
        Assert.Equal("Rank_5", GameObject.Find("Rank").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { "1", "0", null }, Children("TargetText").Select(glyph => glyph.GetComponent<SpriteRenderer>().sprite?.name));
    }

    [Fact]
    public void RestartReloadsTheRoundWithTheKeptGlobalVars()
    {
        Load();
        GlobalVars vars = Vars;
        Leave("Score");
        Tap();
        Run(60);
        Assert.Equal("1", Score.text);
        Engine.Click(GameObject.Find("Restart"));
        // One frame after the click, a fresh GameScene is expected around the same GlobalVars, no
        // longer over but still started, with the score back at 0.
        Run(1);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Same(vars, GameObject.FindGameObjectsWithTag("GlobalVars").Single().GetComponent<GlobalVars>());
        Assert.False(vars.gameOver);
        Assert.True(vars.gameStarted);
        Assert.Equal("0", Score.text);
    }
}
