/*
 * Marks the level exit. Its sprite turns on when every system is active. While all are active, a
 * player standing in it who is neither jumping nor pushed gets a prompt, and holding F runs the
 * end sequence. That sequence locks the player, plays the jingle to its end, shows a two-heart
 * emoji, waits three seconds and reloads the active scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelEnder : RoomObject
{

    public Sprite onSprite;
    public Sprite offSprite;
    private SpriteRenderer spriteRender;
    [SerializeField] private AudioSource endJingle;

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

    /// <summary>
    /// Runs only from Start and Enter, so a system turned on while the player is already in this
    /// room does not change the sprite until the room is entered again.
    /// </summary>
    private void SpriteSwap()
    {
        bool allActive = true;
        // Every system before MAX must be on.
        for (int i = 0; i < (int)LevelSystem.MAX; ++i)
        {
            if (!Level.Inst.IsSystemActive((LevelSystem)i))
            {
                allActive = false;
                break;
            }
        }
        spriteRender.sprite = allActive ? onSprite : offSprite;
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Rechecked on every physics step rather than read from the sprite, so the exit works as
        // soon as the last system is on.
        bool allActive = true;
        for (int i = 0; i < (int)LevelSystem.MAX; ++i)
        {
            if (!Level.Inst.IsSystemActive((LevelSystem)i))
            {
                allActive = false;
                break;
            }
        }
        if (allActive && collision.gameObject.CompareTag("Player"))
        {
            PlayerController.Inst.ToggleInteractPrompt(!PlayerController.Inst.IsJumping && !PlayerController.Inst.IsPushed);
            if (!PlayerController.Inst.IsJumping && !PlayerController.Inst.IsPushed && Input.GetKey(KeyCode.F))
            {
                // EndGame takes control at once, so the player is pushed from then on and a held F
                // starts it only once.
                StartCoroutine(EndGame());
            }
        }
    }

    IEnumerator EndGame()
    {
        PlayerController.Inst.TakeControl(Vector2.zero, true);
        endJingle.Play();
        while (endJingle.isPlaying)
            yield return null;
        PlayerController.Inst.ShowEmoji(PlayerController.EmojiState.TwoHeart);
        yield return new WaitForSeconds(3);
        // Reloading the active scene by name restarts the level from its initial state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerController.Inst.ToggleInteractPrompt(false);
        }
    }
}
