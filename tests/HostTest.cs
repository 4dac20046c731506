using System;
using System.IO;
using ConsoliAdsLibrary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in an empty scene with a new game, and reads what the game printed from Log.
public abstract class HostTest
{
    protected readonly StringWriter Log = new StringWriter();

    protected HostTest()
    {
        Input.held.Clear();
        Frames(4); // what an earlier test left loading or asking ends first
        SceneManager.LoadScene("Test");
        GameManager.Instance = new GameManager();
        RTBScene.Bid = null;
        Console.SetOut(Log);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    protected static void Play(float seconds)
    {
        for (float end = Time.time + seconds; Time.time < end;) Engine.Frame();
    }

    protected static Host.Level Level(int number)
    {
        GameManager.Instance.CurrentLevel = number;
        var level = Host.Level6();
        Engine.Frame();
        return level;
    }
}
