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
}
