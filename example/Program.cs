/*
 * Reads commands from standard input until it ends, steps the engine by the frames each one asks
 * for, and prints a one-line snapshot of the scene after each. A tap presses Space for one frame,
 * a wait runs N frames, and a click sends OnMouseDown without stepping. Any other line, or a click
 * on a name Find cannot see, prints an error and skips both stepping and the snapshot.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the game from typed commands, one a line: tap, wait N, click NAME. Frames are 1/60 s.
Scenes.Register();
// This only queues Intro; it is laid out at the start of the first stepped frame, so a click
// before any tap or wait finds nothing.
SceneManager.LoadScene("Intro");
string line;
while ((line = Console.ReadLine()) != null) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 0;
    if (line.Trim() == "tap") {
        Engine.Press("Space");
        frames = 1;
    }
    else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames)) { }
    else if (words.Length == 2 && words[0] == "click" && GameObject.Find(words[1]) != null) {
        Engine.Click(GameObject.Find(words[1]));
    }
    else {
        Console.WriteLine($"unknown command: {line}");
        continue;
    }
    for (int i = 0; i < frames; i++) {
        Engine.Step(1 / 60f);
    }
    GlobalVars vars = GameObject.Find("GlobalVars")?.GetComponent<GlobalVars>();
    Vector3? player = GameObject.Find("Player")?.transform.position;
    Console.WriteLine($"{SceneManager.GetActiveScene().name}: gameStarted={vars?.gameStarted} gameOver={vars?.gameOver}"
        + $" player=({player?.x:0.0}, {player?.y:0.0}) score={Text("Score")} menu={GameObject.Find("RestartMenu") != null}"
        + $" highscore={PlayerPrefs.GetInt("Highscore")} target={Text("TargetText")} rank={GameObject.Find("Rank")?.GetComponent<SpriteRenderer>().sprite?.name}"
        + $" obstacles={Count("Obstacles")} clouds={Count("LowerClouds") + Count("UpperClouds")}");
}

static string Text(string name) => GameObject.Find(name)?.GetComponent<CustomCharText>().text;

static int Count(string name) => GameObject.Find(name)?.transform.childCount ?? 0;
