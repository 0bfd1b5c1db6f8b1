/*
 * Slides a block along direction at speed while the linked wind sprite is visible. Once the wind
 * stops after the block has moved, it plays a fall. The block shrinks and spins away over half a
 * second, then a star at its final spot grows to double size and back over one second. The whole
 * object is then deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingBlock : RoomObject
{

    [SerializeField] private Vector3 direction = Vector3.up;
    [SerializeField] private float speed = 5.0f;
    [SerializeField] private SpriteRenderer windRender;
    private Transform blockXForm;
    private Transform starXForm;

    private bool moved;
    private float fallTimer;
    
    private void Start()
    {
        this.enabled = false;
        moved = false;
        blockXForm = transform.Find("Block");
        starXForm = transform.Find("Star");
        starXForm.gameObject.SetActive(false);
    }

    public override void Enter()
    {
        // The moved flag stops a block that has already slid from running again on a later entry.
        this.enabled = Level.Inst.IsSystemActive(system) && !moved;
        fallTimer = 0.0f;
    }

    public override void Exit()
    {
        this.enabled = false;
    }

    void Update()
    {
        // Only the sprite's colour is read: any colour other than fully clear moves the block.
        if (windRender.color != Color.clear)
        {
            transform.position += direction * (speed * Time.deltaTime);
            moved = true;
        }
        else
        {
            if (moved)
            {
                StartCoroutine(Fall());
                this.enabled = false;
            }
        }
    }

    IEnumerator Fall()
    {
        float t = 0.0f;
        float time = 0.5f;
        while (t < time)
        {
            t += Time.deltaTime;
            blockXForm.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, t / time);
            blockXForm.Rotate(Vector3.forward, 90.0f * Time.deltaTime);
            starXForm.position = blockXForm.position;
            yield return null;
        }

        t = 0;
        time *= 2.0f;
        starXForm.localScale = Vector3.zero;
        starXForm.gameObject.SetActive(true);
        while (t < time)
        {
            t += Time.deltaTime;
            // The sine of 0 to pi rises and falls, so the star peaks at scale 2 halfway through
            // and ends at zero.
            starXForm.localScale = Vector3.Lerp(Vector3.zero, Vector3.one * 2.0f, Mathf.Sin((t / time) * Mathf.PI));
            starXForm.Rotate(Vector3.forward, 180.0f * Time.deltaTime);
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
