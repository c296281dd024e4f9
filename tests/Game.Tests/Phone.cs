using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene as the player (stubs/Player) loads it, on a save folder of its own, driven by the
/// player's own commands. Standard output and error are caught, so a test reads what the game
/// printed (Debug.Log, the Java side's calls) and no command may fail.
/// </summary>
public sealed class Phone : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter stdout = Console.Out;
    private readonly TextWriter stderr = Console.Error;

    /// <summary>Starts the game; <paramref name="save"/> first prepares the save (PlayerData or PlayerPrefs).</summary>
    public Phone(Action<PlayerData> save = null)
    {
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Console.SetOut(output);
        Console.SetError(output);
        if (save != null)
        {
            Scene.Load();
            save(PlayerData.Instance);
            PlayerPrefs.Save();
        }
        output.GetStringBuilder().Clear();
        Scene.Load();
    }

    /// <summary>A player past the new-player guide: every guide flag set.</summary>
    public static void PastGuide(PlayerData d)
    {
        foreach (var m in typeof(PlayerData).GetMethods().Where(m => m.Name.StartsWith("SetUIGuide") && m.Name.EndsWith("State")))
        {
            m.Invoke(d, new object[] { true });
        }
        d.SetGuideEquipmentState(true);
        d.SetIsNewPlayer(false);
        d.SetIsFirstEnterGame(false);
    }

    /// <summary>Everything printed so far, then forgotten.</summary>
    public string Read()
    {
        string s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }

    /// <summary>Runs player commands (call, tap, key, drag, wait, show); none may fail.</summary>
    public string Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
        string s = Read();
        Assert.DoesNotContain("error:", s);
        Assert.DoesNotContain("Exception", s);
        return s;
    }

    /// <summary>The saved PlayerPrefs file, as last written.</summary>
    public string Saved()
    {
        return File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json"));
    }

    public static T Get<T>() where T : Component
    {
        return PlayerLoop.AllObjects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    public static GameObject Find(string name)
    {
        return PlayerLoop.AllObjects.First(o => o.name == name);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
        Directory.Delete(dir, true);
    }
}
