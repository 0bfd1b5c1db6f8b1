using UnityEngine;

/// <summary>
/// The player inside a minigame: moves with W A S D through its rigidbody, so that a blower's push
/// still tells, and loses the minigame on touching a hazard.
/// </summary>
public class PopoutPlayerController : MonoBehaviour
{
    public static PopoutPlayerController inst;
    public Rigidbody2D rbRef { get; private set; }
    [SerializeField] private float speed = 5.0f;

    void Awake()
    {
        inst = this;
        rbRef = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (!MinigameController.inst.isRunning)
            return;
        Vector2 move = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        rbRef.MovePosition(rbRef.position + move * speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Hazard"))
            MinigameController.inst.EndMinigame(false);
    }
}
