using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a system's minigame: the popout player wins by lasting the minigame's time and loses by
/// touching a hazard. The player in the rooms stays frozen meanwhile.
/// </summary>
public class MinigameController : MonoBehaviour
{
    public static MinigameController inst;
    public bool isRunning;
    /// <summary>
    /// One minigame for each LevelSystem, in its order; each is inactive except while it runs.
    /// </summary>
    [SerializeField] private MinigameLevel[] minigames = {};
    [SerializeField] private float minigameTime = 8.0f;
    [SerializeField] private float closeDelay = 1.0f;
    private MinigameLevel currentLevel;
    private Action<bool> onComplete;
    private float timeRunning;
    private bool ending;

    void Awake()
    {
        inst = this;
    }

    public void StartMinigame(int index, Action<bool> onComplete)
    {
        this.onComplete = onComplete;
        currentLevel = minigames[index];
        currentLevel.gameObject.SetActive(true);
        currentLevel.TurnOn();
        PopoutPlayerController.inst.rbRef.position = currentLevel.transform.position;
        PopoutPlayerController.inst.rbRef.velocity = Vector2.zero;
        PlayerController.Inst.TakeControl(Vector2.zero, true);
        timeRunning = 0.0f;
        ending = false;
        isRunning = true;
    }

    void Update()
    {
        if (isRunning && !ending)
        {
            timeRunning += Time.deltaTime;
            if (timeRunning >= minigameTime)
                EndMinigame(true);
        }
    }

    /// <summary>
    /// Pauses the level and closes it a moment later; only the first end of a run counts.
    /// </summary>
    public void EndMinigame(bool won)
    {
        if (!isRunning || ending)
            return;
        ending = true;
        currentLevel.PauseLevel();
        StartCoroutine(CloseMinigame(won));
    }

    IEnumerator CloseMinigame(bool won)
    {
        yield return new WaitForSeconds(closeDelay);
        currentLevel.TurnOff();
        currentLevel.gameObject.SetActive(false);
        isRunning = false;
        PlayerController.Inst.FreeControl(true);
        onComplete(won);
    }
}
