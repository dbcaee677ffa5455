// The start: does the Unity engine's part for the scripts in src/. It builds the scenes with blank
// placeholder prefabs, runs frames with the keys read from standard input and prints the scene as text.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static System.FormattableString;

public static class Game
{
    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.Write(Print());
        }
    }

    // Registers the scenes' builders and loads GameScene.
    public static void Load()
    {
        SceneManager.builders["GameScene"] = GameScene;
        SceneManager.builders["ClearScene"] = () =>
        {
            var clear = new GameObject("ClearDirector");
            clear.AddComponent<ClearDirector>();
            return new[] { clear };
        };
        SceneManager.LoadScene("GameScene");
        Engine.Frame();
    }

    static GameObject[] GameScene()
    {
        var toko = new GameObject("TOKO");
        toko.transform.position = new Vector3(-10, 0.3f, 0);
        toko.AddComponent<Animator>();
        var player = toko.AddComponent<PlayerController>();
        player.ExitPrefud = Enumerable.Range(0, 10).Select(i => new GameObject("Exit" + i)).ToArray();
        player.posutarPrefud = Enumerable.Range(0, 7).Select(i =>
        {
            var poster = new GameObject("Poster" + i);
            poster.transform.position = new Vector3(10 + i, 2, 0);
            return poster;
        }).ToArray();
        player.hsPrefud = new GameObject("hs");
        player.BGPrefud = new GameObject("BG");
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<CamerController>();
        return new[] { new GameObject("POSUTAR"), toko, camera };
    }

    // Runs one input line, `KEYS FRAMES`: KEYS is none or a +-joined set of left, right, space and click.
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var keys = words[0].Split('+');
        Input.held.Clear();
        if (keys.Contains("left")) Input.held.Add(KeyCode.LeftArrow);
        if (keys.Contains("right")) Input.held.Add(KeyCode.RightArrow);
        if (keys.Contains("space")) Input.held.Add(KeyCode.Space);
        Input.click = keys.Contains("click");
        for (int frame = int.Parse(words[1]); frame > 0; frame--)
        {
            Engine.Frame();
        }
    }

    public static string Print()
    {
        var text = SceneManager.activeScene + "\n";
        foreach (var obj in SceneManager.objects)
        {
            Vector3 p = obj.transform.position, s = obj.transform.localScale;
            text += Invariant($"{obj.name} ({p.x:F2}, {p.y:F2}, {p.z:F2}) scale ({s.x:F2}, {s.y:F2}, {s.z:F2})");
            foreach (var animator in obj.components.OfType<Animator>())
            {
                text += string.Concat(animator.bools.Select(b => $" {b.Key}={b.Value.ToString().ToLower()}"));
                text += Invariant($" speed={animator.speed:F2}");
            }
            text += "\n";
        }
        return text;
    }
}
