/*
 * Acts as a door between two rooms. Setup places and turns its trigger between them. When the
 * player enters, the room the player is parented to counts as current. A coroutine exits that
 * room, pushes the player toward the other one and eases the camera there over one second. It then
 * enters the new room and returns control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomTrigger : MonoBehaviour
{
    public Room room1;
    public Room room2;
    private Room currentRoom;
    private Room nextRoom;

    public void Setup(Room firstRoom, Room secondRoom)
    {
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 2.0f);
        this.room1 = firstRoom;
        this.room2 = secondRoom;
        // For example, room1 at (10,0) and room2 at (0,0) give start2end (10,0), a door at (5,0)
        // and a right axis pointing toward room1.
        Vector3 start2end = firstRoom.transform.position - secondRoom.transform.position;
        transform.position = secondRoom.transform.position + start2end * 0.5f;
        transform.right = start2end.normalized;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Any parent other than room1, including none, counts as being in room2.
            if (PlayerController.Inst.transform.parent == room1.transform)
            {
                currentRoom = room1;
                nextRoom = room2;
            }
            else
            {
                currentRoom = room2;
                nextRoom = room1;
            }
            StartCoroutine(CameraTransition());
        }
    }

    IEnumerator CameraTransition()
    {
        currentRoom.Exit();
        Camera camera = Camera.main;
        float t = 0;
        float time = 1.0f;
        AnimationCurve curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        Vector3 currentCamPos = camera.transform.position;
        Vector3 nextCamPos = nextRoom.transform.position;
        // The camera depth is fixed at -10 rather than taken from the room.
        nextCamPos.z = -10;
        Vector3 start2end = nextRoom.transform.position - transform.position;
        start2end.Normalize();

        // The push is half the unit direction from the door to the next room's centre.
        PlayerController.Inst.TakeControl(new Vector2(start2end.x * 0.5f, start2end.y * 0.5f), true);
        while (t < time)
        {
            t += Time.deltaTime;
            camera.transform.position = Vector3.Lerp(currentCamPos, nextCamPos, curve.Evaluate(t / time));
            yield return null;
        }
        camera.transform.position = nextCamPos;
        // The next room's objects start only after the camera has arrived.
        nextRoom.Enter();
        PlayerController.Inst.SetNewRoom(nextRoom);
        PlayerController.Inst.FreeControl(true);
    }

    private void OnValidate()
    {
        if (room1 != null && room2 != null)
        {
            name = "Door " + room1.name + " to " + room2.name;
        }
        else
        {
            name = "Door - Requires Setup";
        }
    }
}
