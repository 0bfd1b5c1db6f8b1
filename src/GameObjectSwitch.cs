/*
 * On room entry, shows activeObj while its system is active and inactiveObj otherwise, hiding the
 * other one.
 */
using UnityEngine;

public class GameObjectSwitch : RoomObject
{
    [SerializeField] private GameObject inactiveObj;
    [SerializeField] private GameObject activeObj;

    public override void Enter()
    {
        inactiveObj.SetActive(!Level.Inst.IsSystemActive(this.system));
        activeObj.SetActive(Level.Inst.IsSystemActive(this.system));
    }

    public override void Exit()
    {

    }
}
