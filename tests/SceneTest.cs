using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's scene anew for each test and drives it with held keys and frames, as the
/// start does.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        SceneManager.Register(LevelScene.Name, LevelScene.Build);
        SceneManager.LoadScene(LevelScene.Name);
        Run("", 2);
        Debug.log.Clear();
        AudioSource.played.Clear();
    }

    protected static PlayerController Player => PlayerController.Inst;
    protected static Vector3 Position => Player.transform.position;
    protected static Transform Room => Player.transform.parent;

    protected static void Run(string keys, int frames)
    {
        Program.Hold(keys);
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    protected static void Seconds(float seconds, string keys = "")
    {
        Run(keys, (int)Math.Round(seconds * 60));
    }

    /// <summary>
    /// Walks at the player's plain speed, across and then up or down.
    /// </summary>
    protected static void GoTo(float x, float y)
    {
        Run(x > Position.x ? "D" : "A", (int)Math.Round(Math.Abs(x - Position.x) * 12));
        Run(y > Position.y ? "W" : "S", (int)Math.Round(Math.Abs(y - Position.y) * 12));
    }

    /// <summary>
    /// Walks from the start to the switch that way and presses F.
    /// </summary>
    protected static void PressSwitch(string way)
    {
        Run(way, 30);
        Run("F", 1);
    }

    /// <summary>
    /// Walks through the next door that way and waits until the player is in the new room.
    /// </summary>
    protected static void ChangeRoom(string key)
    {
        Transform from = Room;
        for (int i = 0; i < 1200 && Room == from; i++)
            Run(key, 1);
    }

    /// <summary>
    /// Turns systems on, as won minigames do.
    /// </summary>
    protected static void Activate(params LevelSystem[] systems)
    {
        foreach (LevelSystem system in systems)
            Level.Inst.ActivateSystem(system);
    }

    protected static Transform LevelRoot(string minigame)
    {
        return MinigameController.inst.transform.Find(minigame).Find("LevelRoot");
    }
}
