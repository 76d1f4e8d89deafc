// Each test plays a level through the example's host, with its own PlayerPrefs file and its own log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly List<string> log = new List<string>();
    /// <summary>
    /// A temp file per test instance, so no test reads another's saves. Dispose deletes it.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    protected Play() { Engine.PrefsPath = prefs; }

    protected void Start(int level)
    {
        Host.Start(level, prefs);
        // Hooked after every Start, so lines from each restarted game land in this test's log.
        Engine.Output = log.Add;
    }

    // A key held for that long, as a player holds it.
    protected static void Hold(KeyCode key, float seconds) { Host.Down(key); Host.Wait(seconds); Host.Up(key); }

    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
    protected static gamemanager Manager => Tagged("gamemanager").GetComponent<gamemanager>();
    protected bool Logged(string line) => log.Contains(line);
    protected void NoException() => Assert.DoesNotContain(log, l => l.StartsWith("[exception]"));

    // Fresh games, each drawing its codes anew, till one leaves something in its own place, as a fair shuffle does
    // now and then (one that never does draws only some of the orders).
    protected void KeptSometimes(Func<bool> kept)
    {
        // At most 50 fresh games before giving up.
        for (int game = 0; game < 50; game++)
        {
            Start(1);
            Host.Wait(Engine.FrameTime);
            if (kept()) return;
        }
        Assert.Fail("no draw left anything in its place");
    }

    public void Dispose()
    {
        // Restores console output so later tests do not write into a disposed list.
        Engine.Output = Console.WriteLine;
        File.Delete(prefs);
    }
}
