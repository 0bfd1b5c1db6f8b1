using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part on the stand-in of stubs/. Each line of input names the keys
/// held and a number of frames at 60 a second, such as "D 30", "F 1" or "120"; one line of state
/// is printed after it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.Register(LevelScene.Name, LevelScene.Build);
        SceneManager.LoadScene(LevelScene.Name);
        string lastMinigame = "none";
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int frames = Hold(line);
            for (int i = 0; i < frames; i++)
            {
                bool running = MinigameController.inst.isRunning;
                Engine.Frame();
                if (running && !MinigameController.inst.isRunning)
                    lastMinigame = LevelScene.Emoji.sprite.name == "sweat" ? "lost" : "won";
            }
            Console.WriteLine(State(lastMinigame));
        }
    }

    /// <summary>
    /// Holds the keys that the line names and returns its number of frames, 1 if it names none.
    /// </summary>
    public static int Hold(string line)
    {
        int frames = 1;
        Input.held.Clear();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (int.TryParse(word, out int count))
                frames = count;
            else if (Enum.TryParse(word, true, out KeyCode key))
                Input.held.Add(key);
        }
        return frames;
    }

    private static string State(string lastMinigame)
    {
        Transform player = PlayerController.Inst.transform;
        var systems = Enumerable.Range(0, (int)LevelSystem.MAX).Select(i => (LevelSystem)i).Where(Level.Inst.IsSystemActive);
        string emoji = LevelScene.Emoji.gameObject.activeSelf ? LevelScene.Emoji.sprite.name : "-";
        string state = $"t={Time.time:0.00} room={player.parent.name} pos={player.position} systems=[{string.Join(",", systems)}] "
            + $"minigame={(MinigameController.inst.isRunning ? "running" : "off")} last={lastMinigame} prompt={(LevelScene.Prompt.activeSelf ? "F" : "-")} "
            + $"emoji={emoji} sounds=[{string.Join(", ", AudioSource.played)}] deaths=[{string.Join("; ", Debug.log)}]";
        AudioSource.played.Clear();
        Debug.log.Clear();
        return state;
    }
}
