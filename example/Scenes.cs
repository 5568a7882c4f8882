/*
 * Registers two scenes whose layouts are built in code and placed by world position. Intro is one
 * object whose animator state lasts a second before GameStart's exit hook runs. GameScene builds
 * the player, ground, score display, restart menu and spawner roots, and parents the obstacle,
 * cloud, tile and glyph templates under an inactive Prefabs root, which keeps them out of frames,
 * contacts and Find while copies are made from them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: lays out the intro scene and GameScene in code, with the names and parents
/// that the scripts look up. Sprites and clips are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Engine.Step looks up the pending scene by this name, so a LoadScene with an unregistered
        // name throws KeyNotFoundException on the next frame.
        Engine.RegisterScene("Intro", Intro);
        Engine.RegisterScene("GameScene", GameScene);
    }

    static void Intro()
    {
        Animator animator = Make("Intro", 0, 0).AddComponent<Animator>();
        // The length is in seconds, so with 1/60 s frames the state ends after about 60 frames.
        animator.stateLength = 1;
        animator.behaviours.Add(new GameStart());
    }

    static void GameScene()
    {
        GameObject prefabs = Make("Prefabs", 0, 0);
        // Only the root is inactive; each template keeps activeSelf true, so a copy placed under
        // an active parent is live at once.
        prefabs.SetActive(false);

        GameObject globals = Make("GlobalVars", 0, 0);
        globals.tag = "GlobalVars";
        globals.AddComponent<GlobalVars>().scrollSpeed = 60;
        globals.AddComponent<KeepAcrossScenes>();

        GameObject player = Make("Player", 0, 0);
        player.AddComponent<Rigidbody2D>();
        Box(player, 20, 20, false);
        player.AddComponent<PlayerController>().velocity = 12;
        Sound(player, "jump");

        Make("Start", 0, 40).AddComponent<SpriteRenderer>().gameObject.AddComponent<TapSpriteDisabler>();
        Sound(Make("LoseSound", 0, 0), "lose");

        GameObject obstacle = Mover(Make("Obstacle", 0, 0, prefabs.transform), 10, 80);
        obstacle.tag = "Score";
        obstacle.AddComponent<ObstacleMover>().ObstacleObj = obstacle;
        // Make sets world positions. With the pipes 200 high and centred at y 140 and -140, their
        // inner edges sit at 40 and -40, which leaves an 80-high gap that the obstacle's 10 by 80
        // trigger fills exactly.
        Box(Make("Pipe", 0, 140, obstacle.transform), 30, 200, false);
        Box(Make("Pipe", 0, -140, obstacle.transform), 30, 200, false);
        Make("Obstacles", 0, 0).AddComponent<ObstaclesGenerator>().ObstacleObj = obstacle;

        GameObject cloud = Mover(Make("Cloud", 0, 0, prefabs.transform), 40, 20);
        CloudMover cloudMover = cloud.AddComponent<CloudMover>();
        cloudMover.CloudObj = cloud;
        cloudMover.speedDivider = 4;
        cloud.AddComponent<SpriteRenderer>();
        Make("LowerClouds", 0, 0).AddComponent<LowerCloudsGenerator>().CloudObj = cloud;
        Make("UpperClouds", 0, 0).AddComponent<UpperCloudsGenerator>().CloudObj = cloud;

        GameObject tile = Mover(Make("Tile", 0, 0, prefabs.transform), 80, 40);
        tile.AddComponent<EnvironmentMover>().ObstacleObj = tile;
        Object.Instantiate(tile, new Vector3(0, -120), new Quaternion(), Make("Scenery", 0, -120).transform);
        // The ground is solid and 20 high at y -150, so its top is at -140, and the player's
        // 20-high box touches it once the player's centre drops below -130.
        Box(Make("Ground", 0, -150), 2000, 20, false);

        Make("Fog", 0, 0).AddComponent<MeshRenderer>().gameObject.AddComponent<FogMover>();
        // This is a trigger 1000 high at x -240, so boxes only ever get OnTriggerExit2D from it,
        // sent to both sides when an overlapping box moves clear.
        Box(Make("ObstaclesDestroyer", -240, 0), 20, 1000, true);

        List<CustomChar> digits = Enumerable.Range(0, 10).Select(i => new CustomChar { character = (char)('0' + i), sprite = new Sprite { name = $"{i}" } }).ToList();
        GameObject glyph = Make("Glyph", 0, 0, prefabs.transform);
        glyph.AddComponent<SpriteRenderer>().sprite = digits[0].sprite;
        Text(Make("Score", 0, 120), glyph, digits);

        GameObject menu = Make("RestartMenu", 0, 0);
        Make("Restart", 0, -40, menu.transform).AddComponent<Restart>();
        GameObject highscore = Make("Highscore", 0, 0, menu.transform);
        highscore.AddComponent<HighscoreManager>();
        Text(Make("HighscoreText", 0, 60, highscore.transform), glyph, digits);
        Text(Make("TargetText", 0, 30, highscore.transform), glyph, digits);
        Make("Rank", 0, 0, highscore.transform).AddComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The parent is set before the position, and position is a world value, so the object ends up
    /// at the given x and y whatever its parent's position.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y);
        return o;
    }

    static void Box(GameObject o, float width, float height, bool isTrigger)
    {
        Collider2D box = o.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
    }

    /// <summary>
    /// A prefab root that scrolls: a body with no gravity and a trigger box.
    /// </summary>
    static GameObject Mover(GameObject o, float width, float height)
    {
        o.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(o, width, height, true);
        return o;
    }

    static void Sound(GameObject o, string clip)
    {
        o.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
    }

    /// <summary>
    /// Starts the text at "0" with one glyph copy at the text's own position; with a character
    /// width of 12, the tests expect two digits on a text at x 0 to sit at -6 and 6.
    /// </summary>
    static void Text(GameObject o, GameObject glyph, List<CustomChar> digits)
    {
        CustomCharText text = o.AddComponent<CustomCharText>();
        text.charObj = glyph;
        text.charWidth = 12;
        text.text = "0";
        text.customChars = digits;
        o.AddComponent<ScoreCentralizer>().charWidth = 12;
        Object.Instantiate(glyph, o.transform.position, new Quaternion(), o.transform);
    }
}
