/*
 * Scrolls the level root at constant velocity during physics steps while active; TurnOn snaps it
 * back to its local origin first.
 */
using UnityEngine;

public class ScrollingMinigameLevel : MinigameLevel
{
    public Vector2 scrollSpeed;
    private bool active;

    protected override void Awake()
    {
        base.Awake();
    }

    // We don't move this in update, but in FixedUpdate since it involves its Rb2d
    protected override void Update() { }

    private void FixedUpdate()
    {
        if (!active)
        {
            return;
        }

        // Example: scrollSpeed (0,-2) with 0.02 s physics steps moves the root 0.04 units down
        // each step.
        levelRootRB.MovePosition(levelRootRB.position + scrollSpeed * Time.deltaTime);
    }

    public override void PauseLevel()
    {
        active = false;
    }

    public override void TurnOn()
    {
        levelRootRB.transform.localPosition = Vector3.zero;
        active = true;
    }

    public override void TurnOff()
    {
        active = false;
    }
}
