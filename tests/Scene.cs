using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a fresh scene of the start and drives it with the host's commands; Output holds what it printed.</summary>
static class Scene
{
    static bool setUp;
    public static StringWriter Output;

    public static void Load(int index)
    {
        if (!setUp) Game.Setup();
        setUp = true;
        Console.SetOut(Output = new StringWriter());
        Time.timeScale = 1;
        Host.Load(index);
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Command(command);
    }

    /// <summary>Presses at one point, moves to the other and releases.</summary>
    public static void Drag(float x1, float y1, float x2, float y2) =>
        Do($"mouse {x1} {y1}", "down", $"mouse {x2} {y2}", "up");

    public static Card Spawn(CardInfo info, float x, float y) => CardSpawner.Instance.SpawnCard(info, new Vector3(x, y, 0));
}
