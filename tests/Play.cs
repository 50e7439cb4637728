using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in has one scene for the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh PlayerPrefs file and the example's scenes, and plays through the
/// example's commands; what the engine prints is kept in Log.
/// </summary>
public abstract class Play : IDisposable
{
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(log);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Scenes.Register("localhost", 9933);
        UnityEngine.Random.InitState(1);
        Main.isMultiplayer = false;
        Undestroyable.Undestoyable = null;
        NTSound.volume = NTMusic.volume = 1f;
        GlobalV.instanse.regime = "easy";
        LevelManager.instance.currentLevel = 0;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    protected string Log => log.ToString();

    protected string Do(string command) => Program.Do(command);

    protected void Open(string scene)
    {
        Engine.Open(scene);
        Do("wait 0");
    }

    /// <summary>A scene that was played before: Single and Multi show in the menu.</summary>
    protected void Played()
    {
        PlayerPrefs.SetInt("first", 1);
        PlayerPrefs.SetInt("firstLaunch", 0);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static SetBoard Board => Find<SetBoard>("Board");

    protected static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;

    protected static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.Frame();
            System.Threading.Thread.Sleep(10);
        }
        Assert.True(done());
    }
}
