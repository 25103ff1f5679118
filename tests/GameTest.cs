using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh in the Splash scene, as the example does, types its commands
/// and reads what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Engine.Reset();
        Host.Start();
    }

    public virtual void Dispose() => Console.SetOut(console);

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>
    /// From the menu, through Loading, into Main.
    /// </summary>
    protected static void ToMain() => Do("Splash.Play", "wait 10.1");

    protected static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();

    /// <summary>
    /// What the game printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static int Count(string name) => Engine.objects.Count(o => o.name == name);
}
