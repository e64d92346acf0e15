// Test helpers: a clean state for each test, the scene as the start builds it, and what the
// game printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    private readonly TextWriter Console0 = Console.Out;
    private readonly StringWriter Output = new StringWriter();
    private readonly TextWriter Writer;
    private int Starts;
    protected readonly string SaveFolder = Directory.CreateTempSubdirectory().FullName;
    protected Player Player;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
        Environment.SetEnvironmentVariable("REMOTE_CONFIG", null);
        Writer = TextWriter.Synchronized(Output);
        Console.SetOut(Writer);
    }

    private static readonly List<KeyValuePair<FieldInfo, object>> StaticState = new List<KeyValuePair<FieldInfo, object>>();

    /// <summary>
    /// The static state of the game and the stand-ins as it is before anything has run.
    /// </summary>
    static GameTest()
    {
        foreach (var type in typeof(GameController).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
            {
                StaticState.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
            }
        }
    }

    /// <summary>
    /// Puts the static state back as it was before anything ran (singletons, counters, the
    /// stand-ins' lists), then starts the scene as play/ does, and waits for the game's Firebase
    /// continuation, which prints from a pool thread.
    /// </summary>
    protected Player Start(bool test = false)
    {
        foreach (var pair in StaticState)
        {
            (pair.Value as IList)?.Clear();
            (pair.Value as IDictionary)?.Clear();
            if (!pair.Key.IsInitOnly)
            {
                pair.Key.SetValue(null, pair.Value);
            }
        }
        Player = new Player(test);
        Starts++;
        Assert.True(SpinWait.SpinUntil(() => Count(Printed, "GameLog - FirebaseAnalytics OK") == Starts, 5000));
        return Player;
    }

    /// <summary>
    /// Runs the typed commands and gives what they printed.
    /// </summary>
    protected string Run(params string[] lines)
    {
        var before = Printed.Length;
        foreach (var line in lines)
        {
            Player.Run(line);
        }
        return Printed.Substring(before);
    }

    protected string Printed
    {
        get
        {
            lock (Writer)
            {
                return Output.ToString();
            }
        }
    }

    protected static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }

    /// <summary>
    /// A remote config file served as the fetched values.
    /// </summary>
    protected void RemoteConfig(string json)
    {
        var file = Path.Combine(SaveFolder, "remote.json");
        File.WriteAllText(file, json);
        Environment.SetEnvironmentVariable("REMOTE_CONFIG", file);
    }

    public void Dispose()
    {
        Console.SetOut(Console0);
    }
}
