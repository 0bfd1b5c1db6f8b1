using UnityEngine;

public class AutoMover : MonoBehaviour
{
    [Header("X Movement")]
    public bool moveInX;
    public float xMoveSpeed;
    public float xMoveExtent;
    private float initialXPos;

    [Header("Y Movement")]
    public bool moveInY;
    public float yMoveSpeed;
    public float yMoveExtent;
    private float initialYPos;

    private void Awake()
    {
        //modified so that the initial pos is set to the first extent of movement
        //basically makes the movement symmetric
        initialXPos = transform.localPosition.x + xMoveExtent;
        initialYPos = transform.localPosition.y + yMoveExtent;
    }

    void Update()
    {
        Vector3 currPos = transform.localPosition;
        if (moveInX)
        {
            // Sin starts at 0, so at time zero the object sits one extent past its placed position
            // and swings between the placed position and two extents past it. Example: placed x 2,
            // extent 1 gives 2 to 4.
            currPos.x = initialXPos + Mathf.Sin(Time.time * xMoveSpeed) * xMoveExtent;
        }
        if (moveInY)
        {
            currPos.y = initialYPos + Mathf.Sin(Time.time * yMoveSpeed) * yMoveExtent;
        }

        transform.localPosition = currPos;
    }
}
