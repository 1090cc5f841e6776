// Each test starts the program afresh, in a save folder of the tests' own with no save file in it, and plays it
// through the example's scenes and commands as a player would.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected static readonly string Saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    readonly StringWriter screen = new StringWriter();
    protected Commands host;

    static Play()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Saves);
        Scenes.Register();
    }

    protected Play()
    {
        Directory.CreateDirectory(Saves);
        foreach (var file in Directory.GetFiles(Saves)) File.Delete(file);
        Engine.errors = 0;
        Restart();
    }

    /// <summary>The program starts anew; the save files stay.</summary>
    protected void Restart()
    {
        Engine.Reset();
        host = new Commands(screen);
    }

    public void Dispose() => Assert.Equal(0, Engine.errors);

    protected void Do(params string[] lines)
    {
        foreach (var line in lines) host.Run(line);
    }

    protected string Show()
    {
        screen.GetStringBuilder().Clear();
        Do("show");
        return screen.ToString();
    }

    /// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
    protected void Until(Func<bool> condition, float seconds = 3)
    {
        for (var frames = seconds / 0.02f; frames > 0 && !condition(); frames--) Do("wait 0.02");
        Assert.True(condition());
    }

    protected static T One<T>() where T : Object => Object.FindObjectsOfType<T>().Single();
    protected static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();
    protected static object Get(object target, string field) => Inspector.Get(target, field);

    /// <summary>Starts a game from the main menu; a calm one spawns no obstacles and drops no loot of itself.</summary>
    protected Player1 StartGame(bool calm = true)
    {
        Do("click MenuManager.StartGame", "wait 0.02");
        if (calm)
        {
            foreach (var prefab in One<ObstaclesManager>().obstaclePrefabs) prefab.GetComponent<AbstractObstacles>().procientSpawn = -1;
            foreach (var chance in typeof(LootsManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.Name.StartsWith("chanceDrop")))
                chance.SetValue(One<LootsManager>(), 0f);
        }
        Do("wait 0.02");
        return One<Player1>();
    }

    /// <summary>An obstacle prefab by name, or a pickup prefab by its LootsManager field.</summary>
    protected static GameObject Prefab(string name) =>
        One<ObstaclesManager>().obstaclePrefabs.FirstOrDefault(p => p.name == name) ?? (GameObject)Get(One<LootsManager>(), name);

    protected static GameObject Spawn(string prefab, float x, float y, float angle = 0) =>
        Object.Instantiate(Prefab(prefab), new Vector3(x, y, 0), Quaternion.Euler(0, 0, angle));

    /// <summary>The fatal hit: a meteorite on the craft when it has one health left.</summary>
    protected void Crash(Player1 craft)
    {
        craft.health = 1;
        Spawn("Meteorite", 0, -12);
        Do("wait 0.06");
    }
}
