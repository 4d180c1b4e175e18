using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads Splash, then reads lines from standard input.
/// "N [KEY ...]" runs N frames holding those keys, "click NAME" clicks the object named NAME,
/// "#" starts a comment.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Splash");
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null) Run(line);
        Console.WriteLine("active scene: " + Engine.ActiveScene);
        foreach (var player in GameObject.FindGameObjectsWithTag("Player"))
            Console.WriteLine(player.name + " " + player.transform.position);
    }

    public static void Run(string line)
    {
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "click" && words.Length == 2)
        {
            var target = GameObject.Find(words[1]);
            if (target == null) Console.WriteLine("nothing named " + words[1] + " is shown");
            else Engine.Click(target);
            return;
        }
        var keys = new KeyCode[words.Length - 1];
        for (int i = 1; i < words.Length; i++)
            if (!Enum.TryParse(words[i], out keys[i - 1]))
            {
                Console.WriteLine("unknown key " + words[i] + "; keys: " + string.Join(" ", Enum.GetNames<KeyCode>()));
                return;
            }
        if (int.TryParse(words[0], out int frames)) Engine.Frames(frames, keys);
        else Console.WriteLine("expected: N [KEY ...], or click NAME");
    }
}
