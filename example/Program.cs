using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: starts at build index 0 (or the one argument), reads one line a frame from
/// standard input and prints what is shown after it.
/// </summary>
public static class Program
{
    private static readonly string[] MenuMessages = { "StartButton", "Help", "Quit", "OnMouseOver" };

    public static void Main(string[] args)
    {
        EngineLoop.Start(args.Length > 0 ? int.Parse(args[0]) : 0, Scenes.Build);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(line));
            if (Application.quitCalled)
            {
                Console.WriteLine("ended: Application.Quit was called");
                return;
            }
        }
        Console.WriteLine("ended: end of input");
    }

    /// <summary>
    /// Runs one input line: an optional frame count, then the KeyCode names held in those frames; a menu
    /// message name is sent to the title's menu object before each frame. Returns the line to print.
    /// </summary>
    public static string Step(string line)
    {
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (words.Count > 0 && int.TryParse(words[0], out int count))
        {
            frames = count;
            words.RemoveAt(0);
        }
        KeyCode[] keys = words.Except(MenuMessages).Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = 0; i < frames && !Application.quitCalled; i++)
        {
            foreach (string message in words.Intersect(MenuMessages))
            {
                GameObject.Find("Menu")?.SendMessage(message);
            }
            EngineLoop.Frame(keys);
        }
        return Status();
    }

    private static string Status()
    {
        GameObject player = GameObject.Find("player");
        GameObject coins = GameObject.Find("NumOfCoin");
        IEnumerable<string> shown = UnityEngine.Object.FindObjectsOfType<Renderer>()
            .Where(r => r.enabled && r.material.color.a > 0)
            .Select(r => r.gameObject.name + (r.material.color.a < 1 ? $"({r.material.color.a:0.0#})" : ""));
        return $"index {SceneManager.GetActiveScene().buildIndex}"
            + (player ? $" | player {player.transform.position}" : "")
            + (coins ? $" | NumOfCoin {coins.GetComponent<Text>().text}" : "")
            + $" | timeScale {Time.timeScale} | shown: {string.Join(" ", shown)}";
    }
}
