/*
 * Base for objects whose Enter and Exit a Room calls, each tied to one level system.
 */
using UnityEngine;

public abstract class RoomObject : MonoBehaviour
{
    public LevelSystem system = LevelSystem.MAX;
    public abstract void Enter();
    public abstract void Exit();
}
