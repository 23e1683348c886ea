using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The program as a player drives it: the start with its typed commands, in a temporary data folder.
public class Game : IDisposable
{
    public readonly string dir;
    public readonly List<string> output = new List<string>();
    readonly bool keep;

    public Game(string data_dir = null, bool keep_dir = false)
    {
        dir = data_dir ?? Path.Combine(Path.GetTempPath(), "sdp-test-" + Guid.NewGuid().ToString("N"));
        keep = keep_dir;
        Host.Output = output.Add;
        Program.start(dir);
    }

    // Runs typed commands; returns what they printed.
    public List<string> cmd(params string[] lines)
    {
        int from = output.Count;
        foreach (string line in lines) Program.command(line);
        return output.Skip(from).ToList();
    }

    public BattleManager bm { get { return BattleManager.getInstance(); } }
    public SaveData save { get { return bm.getSaveData(); } }

    public GameObject root(string name) { return Host.Roots.FirstOrDefault(g => g.name == name); }

    public void Dispose()
    {
        Host.Output = Console.WriteLine;
        if (!keep && Directory.Exists(dir)) Directory.Delete(dir, true);
    }
}
