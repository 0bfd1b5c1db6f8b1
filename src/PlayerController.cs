using UnityEngine;

/// <summary>
/// The player in the rooms: walks with W A S D and jumps with Space, unless a door, fan, minigame
/// or the exit has taken control.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public enum EmojiState
    {
        OneHeart,
        Sweat,
        TwoHeart
    }

    public static PlayerController Inst;
    [SerializeField] private float speed = 5.0f;
    [SerializeField] private float jumpTime = 0.5f;
    [SerializeField] private float boostTime = 3.0f;
    [SerializeField] private float boostFactor = 2.0f;
    [SerializeField] private float emojiTime = 1.5f;
    [SerializeField] private GameObject interactPrompt;
    [SerializeField] private SpriteRenderer emojiRender;
    /// <summary>
    /// One sprite for each EmojiState, in its order.
    /// </summary>
    [SerializeField] private Sprite[] emojiSprites = {};
    private float jumpTimer;
    private float boostTimer;
    private float emojiTimer;
    private Vector2 pushDirection;
    private bool forcedControl;
    private Vector3 respawnPosition;

    public Collider2D PlayerCollider { get; private set; }
    public bool IsJumping => jumpTimer > 0;
    public bool IsPushed { get; private set; }

    void Awake()
    {
        Inst = this;
        PlayerCollider = GetComponent<Collider2D>();
    }

    void Update()
    {
        jumpTimer -= Time.deltaTime;
        boostTimer -= Time.deltaTime;
        if (emojiTimer > 0)
        {
            emojiTimer -= Time.deltaTime;
            emojiRender.gameObject.SetActive(emojiTimer > 0);
        }
        Vector2 move = pushDirection;
        if (!IsPushed)
        {
            move = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            if (!IsJumping && Input.GetKey(KeyCode.Space))
                jumpTimer = jumpTime;
        }
        float currentSpeed = boostTimer > 0 ? speed * boostFactor : speed;
        transform.position += (Vector3)(move * currentSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Moves the player along direction instead of by the keys. A move taken without force neither
    /// replaces nor ends one taken with it.
    /// </summary>
    public void TakeControl(Vector2 direction, bool force = false)
    {
        if (forcedControl && !force)
            return;
        forcedControl = force;
        pushDirection = direction;
        IsPushed = true;
    }

    public void FreeControl(bool force = false)
    {
        if (forcedControl && !force)
            return;
        forcedControl = false;
        IsPushed = false;
    }

    public void Kill(HazardType hazard, Vector3 position)
    {
        Debug.Log("Player killed by " + hazard + " at " + position);
        transform.position = respawnPosition;
        jumpTimer = 0.0f;
        FreeControl(true);
    }

    public void ToggleInteractPrompt(bool show)
    {
        interactPrompt.SetActive(show);
    }

    public void ShowEmoji(EmojiState state)
    {
        emojiRender.sprite = emojiSprites[(int)state];
        emojiRender.gameObject.SetActive(true);
        emojiTimer = emojiTime;
    }

    public void BoostSpeed()
    {
        boostTimer = boostTime;
    }

    /// <summary>
    /// Makes the player a child of the room; where it stands is where it comes back after a death.
    /// </summary>
    public void SetNewRoom(Room room)
    {
        transform.SetParent(room.transform);
        respawnPosition = transform.position;
    }
}
