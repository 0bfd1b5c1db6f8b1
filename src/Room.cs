/*
 * Groups the room's objects and relays room entry and exit to them. When overrideLight is set,
 * entry first overrides the level light, either for any state (MAX) or only while the chosen
 * system is active. Exit always resets the light before telling each object.
 */
using UnityEngine;
using NaughtyAttributes;

public class Room : MonoBehaviour
{
    [ReadOnly][SerializeField] private RoomObject[] roomObjects = {};
    [SerializeField] private bool overrideLight;
    [SerializeField] private LevelSystem overrideLightForSystem = LevelSystem.MAX;
    [SerializeField] private Color overrideLightColor;
    [SerializeField] private float overrideLightIntensity;
    public bool overheatRoom;

    public void Setup()
    {
        // Includes inactive children, so objects that hid themselves, such as DeactivateOnSystem,
        // still get Enter and can reappear.
        roomObjects = GetComponentsInChildren<RoomObject>(true);
    }

    public void Enter()
    {
        if (overrideLight)
        {
            if (overrideLightForSystem == LevelSystem.MAX || Level.Inst.IsSystemActive(overrideLightForSystem))
            {
                Level.Inst.OverrideLight(overrideLightColor, overrideLightIntensity);
            }
        }
        foreach (RoomObject obj in roomObjects)
        {
            obj.Enter();
        }
    }

    public void Exit()
    {
        Level.Inst.ResetLight();
        foreach (RoomObject obj in roomObjects)
        {
            obj.Exit();
        }
    }
}
