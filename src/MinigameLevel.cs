/*
 * Base for minigame levels: subclasses supply frame logic and on, off and pause control, while
 * Awake caches the LevelRoot child's Rigidbody2D.
 */
using UnityEngine;

public abstract class MinigameLevel : MonoBehaviour
{
    protected Rigidbody2D levelRootRB;

    protected abstract void Update();
    public abstract void TurnOn();
    public abstract void TurnOff();
    public abstract void PauseLevel();

    protected virtual void Awake()
    {
        levelRootRB = transform.Find("LevelRoot").GetComponent<Rigidbody2D>();
    }
}
