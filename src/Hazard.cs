/*
 * Kills the player on contact while its system is active, or when it is tied to no system (MAX). A
 * player who is jumping or pushed at the moment of entry is spared for now. The component then
 * switches on and checks every frame until that state ends, killing the player if they are still
 * touching. Enter swaps the sprite and starts or stops the audio by system state.
 */
using UnityEngine;

public class Hazard : RoomObject
{
    public HazardType hazard;
    private BoxCollider2D hazardCollider;
    private SpriteRenderer spriteRender;
    public Sprite inactiveSprite;
    public Sprite activeSprite;

    private AudioSource audioSource;

    void Start()
    {
        // Stays off until a jumping or pushed player enters, because Update is only that delayed
        // check.
        this.enabled = false;
        hazardCollider = GetComponent<BoxCollider2D>();
        spriteRender = GetComponent<SpriteRenderer>();
        spriteRender.sprite = Level.Inst.IsSystemActive(system) ? activeSprite : inactiveSprite;

        // For tiled sprites the collider keeps its own width and takes the sprite's height: a 4x2
        // sprite with a 1x1 collider gives a 1x2 collider.
        if (spriteRender.drawMode == SpriteDrawMode.Tiled)
        {
            Vector2 size = spriteRender.size;
            size.x = hazardCollider.size.x;
            hazardCollider.size = size;
        }

        audioSource = GetComponent<AudioSource>();
        if (audioSource != null) audioSource.Stop();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Level.Inst.IsSystemActive(system) || this.system == LevelSystem.MAX)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                if (!PlayerController.Inst.IsJumping && !PlayerController.Inst.IsPushed)
                {
                    PlayerController.Inst.Kill(hazard, transform.position);
                }
                else
                {
                    this.enabled = true;
                }
            }
        }
    }
    private void Update()
    {
        if (!PlayerController.Inst.IsJumping && !PlayerController.Inst.IsPushed)
        {
            if (hazardCollider.IsTouching(PlayerController.Inst.PlayerCollider))
            {
                PlayerController.Inst.Kill(hazard, transform.position);
            }
            // Disables itself after one check once the player has landed, whether or not it killed
            // them.
            this.enabled = false;
        }
    }

    public override void Enter()
    {
        spriteRender.sprite = Level.Inst.IsSystemActive(system) ? activeSprite : inactiveSprite;
        if (audioSource != null)
        {
            if (Level.Inst.IsSystemActive(system))
                audioSource.Play();
            else
                audioSource.Stop();
        }
    }

    public override void Exit()
    {
        if (audioSource != null) audioSource.Stop();
    }
}
