/*
 * Acts as a console that starts its system's minigame. The sprite shows on or off by system state.
 * While the player stands in the trigger with the system still off, a prompt appears, and holding
 * F starts the minigame indexed by the system's enum value. On success the system is activated,
 * and either way an emoji reports the result.
 */
using UnityEngine;

public class InteractTrigger : RoomObject
{
    public Sprite onSprite;
    public Sprite offSprite;
    private SpriteRenderer spriteRender;

    void Start()
    {
        spriteRender = GetComponent<SpriteRenderer>();
        SpriteSwap();
    }

    public override void Enter()
    {
        SpriteSwap();
    }

    public override void Exit()
    {

    }

    private void SpriteSwap()
    {
        spriteRender.sprite = Level.Inst.IsSystemActive(system) ? onSprite : offSprite;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Once the system is on, any collider staying in the trigger hides the prompt.
        if (Level.Inst.IsSystemActive(system))
        {
            PlayerController.Inst.ToggleInteractPrompt(false);
        }
        else
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                PlayerController.Inst.ToggleInteractPrompt(!PlayerController.Inst.IsJumping && !MinigameController.inst.isRunning);
                // A running minigame both hides the prompt and blocks F from starting another.
                if (!MinigameController.inst.isRunning && !PlayerController.Inst.IsJumping && Input.GetKey(KeyCode.F))
                {
                    MinigameController.inst.StartMinigame((int)this.system, OnComplete);
                }
            }
        }
    }

    private void OnComplete(bool complete)
    {
        PlayerController.Inst.ShowEmoji(complete ? PlayerController.EmojiState.OneHeart : PlayerController.EmojiState.Sweat);
        if (complete)
            Level.Inst.ActivateSystem(this.system);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerController.Inst.ToggleInteractPrompt(false);
        }
    }
}
