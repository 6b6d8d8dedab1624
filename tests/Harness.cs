using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game through the player: a fresh save folder, the engine reset, the player's commands.
/// </summary>
public sealed class Game : IDisposable
{
    public static readonly string Repo = FindRepo();
    public static readonly string Server = Path.Combine(Repo, "stubs", "server");
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public StringWriter Output;
    public Player Player;

    public Game(string server = null, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Launch(server ?? Server, platform);
    }

    /// <summary>Starts the player again on the same save folder, as a later launch.</summary>
    public void Launch(string server = null, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Output = new StringWriter();
        Player = new Player(Data, server ?? Server, platform, SystemLanguage.English, Output);
        Player.Start();
    }

    /// <summary>A first launch, then a second one that goes straight to the lobby.</summary>
    public static Game InLobby(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Game game = new Game(null, platform);
        game.Run("wait 1");
        game.Launch(null, platform);
        game.Run("wait 1");
        Assert.Equal("Scene: Intro", game.Run("scene").Trim());
        return game;
    }

    /// <summary>Carries out the lines and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        int start = Output.GetStringBuilder().Length;
        foreach (string line in lines) Player.Execute(line);
        return Output.GetStringBuilder().ToString(start, Output.GetStringBuilder().Length - start);
    }

    public string Pref(string key) { return PlayerPrefs.Describe(key); }

    public GameObject Obj(string name) { return Player.Any(name); }

    public T Get<T>(string name) { return Player.Any(name).GetComponent<T>(); }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }

    static string FindRepo()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }
}
