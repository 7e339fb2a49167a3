// Plays the example host as a player would, on a PlayerPrefs file of its own in a temporary
// folder, and keeps what the stand-ins print.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    // Starts at the start menu on a save of the given key=value lines.
    public Play(params string[] save)
    {
        Console.SetOut(output);
        var path = Path.Combine(folder, "PlayerPrefs.txt");
        File.WriteAllLines(path, save);
        Program.Boot(path);
    }

    public static GameManager Game => GameManager.Instance;
    public static string ViewName => Game.CurrentView.name;
    public static string Fov => Game.CurrentFOV.FOVName;

    public static string Flags(GameFlag flags) => "flags=" + (int)(GameFlag.NONE | flags);
    public static string Local(LocalFlag flags) => "local_flags=" + (int)(LocalFlag.NONE | flags);
    public static bool Shown(string canvas) => GameObject.Find(canvas).GetComponent<Canvas>().enabled;

    // Plays each command; every control that it names must be there to use.
    public Play Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Assert.True(Program.Run(command), command);
            Assert.DoesNotContain("nothing to", output.ToString());
        }
        return this;
    }

    // Plays a command that may find nothing to use, and gives what was printed.
    public string Try(string command)
    {
        Program.Run(command);
        return Said();
    }

    // What was printed since the last call.
    public string Said()
    {
        var said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }
}
