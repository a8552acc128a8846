using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene afresh and drives it with the example's commands; what the
/// game prints (sounds, impulses, Android calls) is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(output);
        Scene.Build();
    }

    public void Dispose() => Console.SetOut(console);

    protected string Output => output.ToString();

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
            Assert.DoesNotContain("error:", Output);
        }
    }

    protected static T Get<T>(string name) => Scene.Get(name).GetComponent<T>();

    protected static int Count(string name) => Engine.Objects.Count(go => go.name == name);

    protected static PlayerController Player => Get<PlayerController>("Player");

    protected static Enemy_Sickle Boss => Get<Enemy_Sickle>("白发镰刀怪");

    protected static bool Set(string name, string parameter) => Get<Animator>(name).GetBool(parameter);
}
