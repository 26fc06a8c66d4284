using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

    /// <summary>The live cards of that name, found as the game finds them, through the colliders.</summary>
    public static List<Card> Named(string name) => Physics2D.CircleCastAll(Vector2.zero, 30, Vector2.zero)
        .Select(h => h.collider.GetComponent<Card>()).Where(c => c && c.GetInfo().name == name).ToList();

    /// <summary>A private field of a game object, read as the inspector would show it.</summary>
    public static T Get<T>(object target, string field)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new ArgumentException(field);
    }

    public static string[] Shown(string part) => Show().Where(l => l.Contains(part)).ToArray();

    static string[] Show()
    {
        Output.GetStringBuilder().Clear();
        Do("show");
        return Output.ToString().Split('\n');
    }
}
