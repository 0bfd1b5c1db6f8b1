using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// class: SpawnedProjectile
// This class governs projectile behavior for projectiles spawned
// as part of the moving text minigame. The projectile can follow
// three modes: simple behavior, zigzag, and
// homing.
public class SpawnedProjectile : MonoBehaviour
{
    /// <summary>
    /// Simple only moves straight along projectileDirection at projectileSpeed; no branch below
    /// handles it.
    /// </summary>
    public enum Projecstyle
    {
        Simple,
        Zigzag,
        Homing
    }
    [System.Serializable]
    public struct ZigZagStep
    {
        public Vector2 direction;
        public float delay;
        public float speed;
    }

    public float spawnTime;

    public Projecstyle style; //What behavior this projcetile will exhibit
    public float projectileSpeed; //The speed at which this projectile moves
    public Vector2 projectileDirection; //The direction this projectile is initially facing

    [Header("Zigzag vars")]
    public ZigZagStep[] extraSteps;
    // The current index of the steps array
    private int currZigzagStep;

    // The time that has passed since the current zigzag step has started
    private float timeInStep;

    [Header("Homing vars")]
    public float homeRate; //The rate at which the projectile will re-align

    private bool active;

    // The projectile's collider, used to enable and disable it if the projectile is spawning
    // and is currently cacheing its color data
    private Collider2D collRef;
    // Reference to the projectile's rigidbody
    private Rigidbody2D rbRef;

    // The projectile's starting projectile speed, used to map changes
    // Specifically, it will be used to reset modifications when the projectile is reused
    private float initialProjectileSpeed;
    // Projectile's starting projectile direction, again used for resetting
    private Vector2 initialProjectDirection;

    private void Awake()
    {
        // Grab our objects
        collRef = GetComponent<Collider2D>();
        rbRef = GetComponent<Rigidbody2D>();
        // Normalize the direction vector of the projectile
        projectileDirection.Normalize();

        // Setup the initial values
        initialProjectileSpeed = projectileSpeed;
        // These captured values are restored on every OnEnable, so Setup values only last until
        // the object is next enabled.
        initialProjectDirection = projectileDirection;
    }

    /// <summary>
    /// Direction is not normalized here, so its length scales the movement speed.
    /// </summary>
    public void Setup(Vector2 direction, float speed)
    {
        projectileDirection = direction;
        projectileSpeed = speed;
    }

    /// <summary>
    /// OnEnable runs before Setup can be called on a pooled projectile, so the reset here does not
    /// overwrite values passed to Setup afterwards.
    /// </summary>
    private void OnEnable()
    {
        // Return to initial projectile speed
        projectileSpeed = initialProjectileSpeed;
        // Return to initial projectile direction
        projectileDirection = initialProjectDirection;

        // Deactivate the projectile
        active = false;
        // Turn off our collider
        collRef.enabled = false;
        // Set our scale to zero
        transform.localScale = Vector3.zero;
        // Start our delayed spawn coroutine
        StartCoroutine(DelaySpawn());

        // Reset our zigzag stats
        currZigzagStep = 0;
        timeInStep = 0.0f;
    }

    /// <summary>
    /// With spawnTime zero or less the loop is skipped and the projectile appears at full scale at
    /// once. The collider turns on before the 0.25 s wait ends, so the projectile can be hit or
    /// touched before it starts moving.
    /// </summary>
    IEnumerator DelaySpawn()
    {
        float timer = 0.0f;
        while (timer < spawnTime)
        {
            yield return null;
            timer += Time.deltaTime;
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, timer / spawnTime);
        }

        transform.localScale = Vector3.one;
        collRef.enabled = true;
        yield return new WaitForSeconds(0.25f);
        active = true;
    }

    private void Update()
    {
        // If we aren't active yet, do nothing.
        if (!active)
        {
            return;
        }

        // If we're a homing projectile, turn towards the player.
        if (style == Projecstyle.Homing)
        {
            // Take the normalized vector from here to the player that gives a
            // direction towards the player.
            Vector2 playerDir = (PopoutPlayerController.inst.transform.position - transform.position);
            playerDir.Normalize();
            // Lerp between the current projectile direction and the player dir
            projectileDirection = Vector2.Lerp(projectileDirection, playerDir, homeRate * Time.deltaTime);
            // Have the rotation look at the new projectile direction
            transform.rotation = Quaternion.LookRotation(Vector3.forward, projectileDirection);
        }

        // Move the projectile by the projectile speed in the projectile direction
        transform.position += (Vector3)projectileDirection * projectileSpeed * Time.deltaTime;

        // If we're zigzag, and haven't gone through all our steps, update our status
        if (style == Projecstyle.Zigzag && currZigzagStep < extraSteps.Length)
        {
            timeInStep += Time.deltaTime;

            // Each step's delay counts from when the previous step began, not from spawn. After
            // the last step the projectile keeps its final direction and speed.
            if (timeInStep >= extraSteps[currZigzagStep].delay)
            {
                // Reset the stopwatch
                timeInStep = 0.0f;

                // Update our speed and direction
                projectileDirection = extraSteps[currZigzagStep].direction;
                projectileSpeed = extraSteps[currZigzagStep].speed;

                // Turn the projectile in its new direction 
                transform.rotation = Quaternion.LookRotation(Vector3.forward, projectileDirection);

                // Move on to the next step of the zigzag.
                currZigzagStep++;
            }
        }
    }
}
