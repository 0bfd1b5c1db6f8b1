/*
 * Shows the pad as active by its system on room entry and as inactive on exit. The speed boost on
 * player entry tests the Electric system directly rather than this pad's own system.
 */
using UnityEngine;

public class SpeedPad : RoomObject
{
    [SerializeField] private SpriteRenderer spriteRender;
    [SerializeField] private Sprite inactiveSprite;
    [SerializeField] private Sprite activeSprite;

    public override void Enter()
    {
        spriteRender.sprite = Level.Inst.IsSystemActive(system) ? activeSprite : inactiveSprite;
    }

    public override void Exit()
    {
        spriteRender.sprite = inactiveSprite;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Level.Inst.IsSystemActive(LevelSystem.Electric) && collision.gameObject.CompareTag("Player"))
        {
            PlayerController.Inst.BoostSpeed();
        }
    }
}
