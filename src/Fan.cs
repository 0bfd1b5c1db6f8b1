/*
 * Runs a gusting fan while its system is active and the optional blocker system is not. After a
 * cooldown, the wind sprite and fan audio fade in, and any player touching the wind collider is
 * pushed along the fan's down axis. The gust then ends and the cycle restarts. Enter arms the
 * cycle, and Exit stops it and hides the wind.
 */
using UnityEngine;

public class Fan : RoomObject
{
    [SerializeField] private SpriteRenderer windRender;
    [SerializeField] private float windDuration = 2.0f;
    private float windCooldown = 3.0f;
    [SerializeField] private BoxCollider2D windCollider;
    private float windTime;
    /// <summary>
    /// If this system reports active, the fan stays off even when its own system is on.
    /// </summary>
    [SerializeField] private LevelSystem optionalBlockerSystem = LevelSystem.MAX;
    /// <summary>
    /// Records that this fan has taken control of the player, so FreeControl is called once when
    /// contact ends or the gust ends.
    /// </summary>
    private bool isTouchingPlayer;
    private AudioSource fanAudio;

    void Start()
    {
        windRender.gameObject.SetActive(false);
        this.enabled = false;
        fanAudio = GetComponent<AudioSource>();
        if (fanAudio != null)
            fanAudio.volume = 0;
    }

    public override void Enter()
    {
        this.enabled = Level.Inst.IsSystemActive(this.system);
        if (Level.Inst.IsSystemActive(optionalBlockerSystem))
            this.enabled = false;
        if (this.enabled)
        {
            windRender.gameObject.SetActive(true);
            windRender.color = Color.clear;
            // Starts one second short of the cooldown, so the first gust begins about a second
            // after entering the room.
            windTime = windCooldown - 1.0f;
            isTouchingPlayer = false;
        }
    }

    public override void Exit()
    {
        this.enabled = false;
        windRender.gameObject.SetActive(false);
        windRender.color = Color.clear;
        if (fanAudio != null)
            fanAudio.volume = 0;
    }

    void Update()
    {
        windTime += Time.deltaTime;
        // A negative windDuration makes the fan blow from the start and never reach the reset
        // below.
        if (windTime > windCooldown || windDuration < 0)
        {
            // Fades over cooldown+1 seconds of windTime: with a cooldown of 3, alpha is 0.75 at
            // windTime 3 and full from 4, because Lerp clamps.
            windRender.color = Color.Lerp(Color.clear, Color.white, (windTime / (windCooldown + 1)));
            if (fanAudio != null)
                fanAudio.volume = Mathf.Lerp(0, 0.05f, (windTime / (windCooldown + 1)));
            if (windCollider.IsTouching(PlayerController.Inst.PlayerCollider))
            {
                PlayerController.Inst.TakeControl(-transform.up);
                isTouchingPlayer = true;
            }
            else if (isTouchingPlayer == true)
            {
                isTouchingPlayer = false;
                PlayerController.Inst.FreeControl();
            }
            if (windTime > (windCooldown + windDuration) && windDuration > 0)
            {
                windTime = 0.0f;
                windRender.color = Color.clear;
                if (fanAudio != null)
                    fanAudio.volume = 0;
                if (isTouchingPlayer == true)
                {
                    isTouchingPlayer = false;
                    PlayerController.Inst.FreeControl();
                }
            }
        }
    }
}
