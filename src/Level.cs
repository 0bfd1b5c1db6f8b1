using System.Collections;
using UnityEngine;

/// <summary>
/// Holds which systems are on and the scene's global light, and enters the room the player starts
/// in.
/// </summary>
public class Level : MonoBehaviour
{
    public static Level Inst;
    [SerializeField] private Light globalLight;
    private bool[] activeSystems = new bool[(int)LevelSystem.MAX];
    private Color defaultLightColor;
    private float defaultLightIntensity;

    void Awake()
    {
        Inst = this;
        defaultLightColor = globalLight.color;
        defaultLightIntensity = globalLight.intensity;
    }

    IEnumerator Start()
    {
        // Waits a frame so that every room object has set itself up in its own Start first.
        yield return null;
        Room startRoom = PlayerController.Inst.transform.parent.GetComponent<Room>();
        startRoom.Enter();
        PlayerController.Inst.SetNewRoom(startRoom);
    }

    public bool IsSystemActive(LevelSystem system)
    {
        return system != LevelSystem.MAX && activeSystems[(int)system];
    }

    public void ActivateSystem(LevelSystem system)
    {
        activeSystems[(int)system] = true;
    }

    public void OverrideLight(Color color, float intensity)
    {
        globalLight.color = color;
        globalLight.intensity = intensity;
    }

    public void ResetLight()
    {
        globalLight.color = defaultLightColor;
        globalLight.intensity = defaultLightIntensity;
    }
}
