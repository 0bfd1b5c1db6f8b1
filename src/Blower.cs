/*
 * Pushes the shared player rigidbody while a Player-tagged collider stays in this trigger;
 * normalizing pushDir in Awake leaves the strength to pushForce.
 */
using UnityEngine;

public class Blower : MonoBehaviour
{
    public float pushForce = 50;
    public Vector2 pushDir = Vector2.up;

    private void Awake()
    {
        pushDir.Normalize();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            PopoutPlayerController.inst.rbRef.AddForce(pushDir * pushForce * Time.deltaTime);
        }
    }
}
