using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads one of the example's scenes and drives it with the start's input lines.</summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Engine.Output = output;
        Time.timeScale = 1;
        Scenes.Register();
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static void Input(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    protected static void Level()
    {
        Engine.Load("Level1");
        Input("1");
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static Vector3 At(string name) => Find(name).transform.position;
    protected static void Put(string name, float x, float y = 0.5f) => Find(name).transform.position = new Vector3(x, y);
}
