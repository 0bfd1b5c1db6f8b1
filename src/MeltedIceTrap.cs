/*
 * Builds a water trap from two level systems. With Fire active the frozen object is swapped for
 * the unfrozen one, and with Electric active the component runs a repeating shock cycle. Each
 * cycle waits 1.5 seconds. For the next 2 seconds it shows the electricity, ramps the zap volume,
 * flickers the water and kills a player touching any electric collider. It then resets and starts
 * again.
 */
using UnityEngine;

public class MeltedIceTrap : RoomObject
{
    [SerializeField] private GameObject frozen;
    [SerializeField] private GameObject unfrozen;
    [SerializeField] private GameObject electricity;
    [SerializeField] private SpriteRenderer[] waterRenderers = {};
    [SerializeField] private BoxCollider2D[] electricColliders = {};
    private float lightningTimer;
    private float lightningCountdown = 1.5f;
    private float lightningDuration = 2.0f;
    private Color defaultWaterColor;
    [SerializeField] private AudioSource zap;

    void Start()
    {
        Enter();
        // Needs at least one entry in waterRenderers; the first one's colour is the colour they
        // all return to.
        defaultWaterColor = waterRenderers[0].color;
        zap.volume = 0;
    }

    public override void Enter()
    {
        bool iceMelted = Level.Inst.IsSystemActive(LevelSystem.Fire);
        frozen.SetActive(!iceMelted);
        unfrozen.SetActive(iceMelted);
        electricity.SetActive(false);
        bool lightning = Level.Inst.IsSystemActive(LevelSystem.Electric);
        // Electric alone drives the shock cycle, whether or not the ice has melted.
        this.enabled = lightning;
        lightningTimer = 0.0f;
        zap.volume = 0;
    }

    public override void Exit()
    {
        this.enabled = false;
        electricity.SetActive(false);
        zap.volume = 0;
    }

    void Update()
    {
        lightningTimer += Time.deltaTime;
        if (lightningTimer > lightningCountdown)
        {
            if (!electricity.activeSelf)
            {
                electricity.SetActive(true);
            }
            // Ramps over the first half second of the shock: a timer of 1.5 gives 0.375, and 2.0
            // or more gives the clamped 0.5.
            zap.volume = Mathf.Lerp(0, 0.5f, (lightningTimer / (lightningCountdown + 0.5f)));
            Collider2D playerCollider = PlayerController.Inst.PlayerCollider;
            foreach (BoxCollider2D electricCollide in electricColliders)
            {
                if (electricCollide.IsTouching(playerCollider))
                {
                    PlayerController.Inst.Kill(HazardType.Electricity, PlayerController.Inst.transform.position);
                }
            }
            foreach (SpriteRenderer waterRenderer in waterRenderers)
            {
                // A sine at 56 radians per second makes the water flash about 18 times per second.
                waterRenderer.color = Color.Lerp(defaultWaterColor, Color.white, Mathf.Abs(Mathf.Sin(56.0f * Time.time)));
            }
            if (lightningTimer > lightningCountdown + lightningDuration)
            {
                lightningTimer = 0.0f;
                electricity.SetActive(false);
                zap.volume = 0;
                foreach (SpriteRenderer waterRenderer in waterRenderers)
                {
                    waterRenderer.color = defaultWaterColor;
                }
            }
        }
    }
}
