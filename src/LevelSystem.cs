/// <summary>
/// The level's systems; the first four must all be on to end the level. MAX means no system.
/// </summary>
public enum LevelSystem
{
    Electric,
    Fire,
    Water,
    Air,
    MAX
}
