using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, from the Loading scene built by the start's builders, with
/// saved progress and server settings as given, and runs the start's typed lines.
/// </summary>
public class Play
{
    public List<string> Log = new List<string>();

    public Play(bool tutorialPlayed = true, int coins = 0, string settings = null, bool load = true, string prefs = null)
    {
        Scenes.Setup();
        Engine.Reset();
        Engine.OnLog = Log.Add;
        UnityEngine.Random.InitState(3);
        Application.version = "1.0.0";
        if (settings != null)
        {
            string _dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(_dir, "setting.txt"), settings);
            Directory.CreateDirectory(Path.Combine(_dir, "content"));
            File.WriteAllText(Path.Combine(_dir, "content", "a"), "");
            ConstentRes.SERVER_URL = new Uri(_dir + "/").AbsoluteUri;
        }
        PlayerPrefs.SetInt("TUTORIAL_PLAYED", tutorialPlayed ? 1 : 0);
        PlayerPrefs.SetInt("COIN", coins);
        foreach (string pref in (prefs ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
        }
        SceneManager.LoadScene("Loading");
        if (load)
        {
            Do("wait 2");
            Assert.True(Game);
        }
    }

    public static Game Game { get { return Game.getInstance(); } }
    public static StageManager Stage { get { return StageManager.getInstance(); } }
    public static int Level { get { return Chararacter.getInstance().getMyLevel(); } }
    public string Screen { get { return Engine.Show(); } }

    // Runs the lines and returns what the game logged meanwhile.
    public string Do(params string[] lines)
    {
        int _from = Log.Count;
        foreach (string line in lines)
        {
            Shell.Run(line);
        }
        Assert.Empty(Engine.Errors);
        return string.Join("\n", Log.Skip(_from));
    }

    public bool Shows(string line) { return Screen.Split('\n').Any(l => l.TrimEnd() == line); }

    public static Block LeftBlock(int level) { return Stage.getLevel(level).myLeftBlockClass; }

    // Whether a block breaks once stepped on and left for a long time; Process is how rows tick.
    public static bool Breaks(Block block)
    {
        block.StartToBreak();
        block.Process(100);
        return block.getIsDestory();
    }

    // Starts a normal run and waits out the countdown.
    public void StartRun() { Do("tap BtnStart", "wait 3.2"); }

    // One row up on a side the stage offers safely; a defend block there is hit down first.
    public void Climb()
    {
        int _level = Level;
        for (int i = 0; i < 4 && Level == _level; i++)
        {
            Do(Stage.getSafeDir(_level + 1) == 1 ? "tap BtnRight" : "tap BtnLeft");
        }
        Assert.Equal(_level + 1, Level);
    }

    // Jumps to the side of the next row that has no block; rows with both sides get a retry.
    public void Fall()
    {
        int _dir = Stage.getLevel(Level + 1).myDir;
        while (_dir != -1 && _dir != 1)
        {
            Climb();
            _dir = Stage.getLevel(Level + 1).myDir;
        }
        Do(_dir == 1 ? "tap BtnLeft" : "tap BtnRight");
    }
}
