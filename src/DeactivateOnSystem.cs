/*
 * Hides its object on room entry once its system is active.
 */
using UnityEngine;

public class DeactivateOnSystem : RoomObject
{
    public override void Enter()
    {
        gameObject.SetActive(!Level.Inst.IsSystemActive(this.system));
    }

    public override void Exit()
    {

    }
}
