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
    /// <summary>
    /// Tests share Host.Output, Host.DataPath and the BattleManager instance, which are static;
    /// hence parallel runs are disabled above.
    /// </summary>
    public readonly string dir;
    public readonly List<string> output = new List<string>();
    readonly bool keep;

    public Game(string data_dir = null, bool keep_dir = false)
    {
        dir = data_dir ?? newDir();
        keep = keep_dir;
        // Everything the program prints goes to output, so cmd can return just the lines of its
        // own commands.
        Host.Output = output.Add;
        Program.start(dir);
    }

    public static string newDir() { return Path.Combine(Path.GetTempPath(), "sdp-test-" + Guid.NewGuid().ToString("N")); }

    // A new data folder holding a save past the tutorial with today's login bonus taken, changed by set.
    public static string saved(Action<SaveData> set = null)
    {
        string dir = newDir();
        // Set before FileController.save, so the save is written into the new folder and not the
        // last test's.
        Host.DataPath = dir;
        SaveData s = new SaveData();
        s.tyutori_no = 100;
        s.login_day = Util.getTimeDay(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        if (set != null) set(s);
        FileController.save(s);
        return dir;
    }

    // Runs typed commands; returns what they printed.
    public List<string> cmd(params string[] lines)
    {
        // Only lines printed from here on are returned.
        int from = output.Count;
        foreach (string line in lines) Program.command(line);
        return output.Skip(from).ToList();
    }

    public BattleManager bm { get { return BattleManager.getInstance(); } }
    public SaveData save { get { return bm.getSaveData(); } }

    public GameObject root(string name) { return Host.Roots.FirstOrDefault(g => g.name == name); }

    public void Dispose()
    {
        // Restores console printing. The folder stays when keep is set, so a later Game can load
        // it.
        Host.Output = Console.WriteLine;
        if (!keep && Directory.Exists(dir)) Directory.Delete(dir, true);
    }
}
