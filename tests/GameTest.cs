using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run: a fresh engine, no singletons, an empty data folder, and the
/// console captured.
/// </summary>
public class GameTest : IDisposable
{
    protected StringWriter output = new StringWriter();
    protected MenuFlow flow;
    TextWriter console = Console.Out;

    public GameTest()
    {
        NewRun();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(output);
    }

    /// <summary>
    /// Drops the engine's objects and the game's singletons, keeping the data folder.
    /// </summary>
    protected static void NewRun()
    {
        EngineHost.Reset();
        foreach (Type type in typeof(MenuFlow).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.FieldType == type && !field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, null);
                }
            }
        }
    }

    protected void LoadScene()
    {
        Scene.Build();
        flow = MenuFlow.Instance;
    }

    protected static T Find<T>() where T : Component
    {
        return Scene.Find<T>();
    }

    protected static void Frames(int count)
    {
        EngineHost.Step(count);
    }

    protected static GameAnalytics Stats
    {
        get { return GameAnalytics.GetInstance(); }
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
