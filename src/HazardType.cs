/// <summary>
/// What killed the player.
/// </summary>
public enum HazardType
{
    Electricity,
    Spikes,
    Fire
}
