using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene in a data folder of its own and unloads it at the end; an
/// exception in any script's message fails the test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "darts-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    protected static readonly string[] Codes = Enumerable.Range(1, 20)
        .SelectMany(n => new[] { n.ToString(), "D" + n, "T" + n }).Concat(new[] { "SBull", "Bull" }).ToArray();

    protected SceneTest()
    {
        Host.Exceptions.Clear();
        Console.SetOut(log);
        Example.Load(folder);
    }

    public void Dispose()
    {
        Host.Unload();
        Console.SetOut(console);
        Directory.Delete(folder, true);
        Assert.Empty(Host.Exceptions);
    }

    protected void Restart()
    {
        Host.Unload();
        Example.Load(folder);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Example.Do(line);
    }

    /// <summary>
    /// Throws at a section and waits for the answer's animation to end.
    /// </summary>
    protected static void Throw(string code)
    {
        Do("tap " + code, "wait 1");
    }

    protected static T Get<T>(string path) where T : Component
    {
        return Example.Find(path).GetComponent<T>();
    }

    protected static string Text(string path)
    {
        return Get<Text>(path).text;
    }

    protected static bool Active(string path)
    {
        return Example.Find(path).activeInHierarchy;
    }

    protected static GameManager Game
    {
        get { return Get<GameManager>("UI/InGame"); }
    }

    protected static List<string> Sounds
    {
        get { return Get<AudioSource>("Managers").played.Select(c => c.name).ToList(); }
    }

    /// <summary>
    /// Every finish for key in the table of that many darts, as section codes.
    /// </summary>
    protected static string[][] Finishes(int darts, int key)
    {
        DartsComputer dc = DartsComputer.Instance;
        IEnumerable<_1Dart> list = darts == 1 ? new[] { dc._1DartDict[key] } : darts == 2 ? dc._2DartsDict[key] : dc._3DartsDict[key];
        return list.Select(f => f.ToString().Split('+')).ToArray();
    }

    /// <summary>
    /// A section that no finish for key has after the darts given, where one in another finish
    /// has it; null where every section is right there.
    /// </summary>
    protected static string Wrong(int darts, int key, string[] before)
    {
        string[][] all = Finishes(darts, key);
        return Codes.OrderBy(c => all.Any(f => f[before.Length] == c) ? 0 : 1)
            .FirstOrDefault(c => !all.Any(f => f.Take(before.Length).SequenceEqual(before) && f[before.Length] == c));
    }

    /// <summary>
    /// Throws the key's first finish up to the first dart where a section is wrong, then that
    /// section; returns how many right darts went before it.
    /// </summary>
    protected static int Miss(int darts, int key)
    {
        string[] finish = Finishes(darts, key)[0];
        for (int n = 0; ; n++)
        {
            string wrong = Wrong(darts, key, finish.Take(n).ToArray());
            if (wrong != null)
            {
                Throw(wrong);
                return n;
            }
            Throw(finish[n]);
        }
    }
}
