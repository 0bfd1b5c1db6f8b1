/*
 * Checks the conditions the jobs depend on, with the same SceneTest helpers. These cover hazards
 * that wait for a landing or follow their system, a fan or trap held off by another system, a
 * switch whose system is already on, and gusts over forced moves.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void HazardSparesAJumpingPlayerUntilItLands()
    {
        ChangeRoom("D");
        GoTo(16, 0);
        Run("Space", 1);
        Run("S", 26);
        Assert.True(Position.y < -2);
        Assert.Empty(Debug.log);
        Run("", 10);
        // Below y -2 in the jump nothing is logged. Only after ten more frames, once the player
        // has landed, does one Spikes line appear.
        Assert.Contains("Spikes", Assert.Single(Debug.log));
    }

    [Fact]
    public void HazardSpriteSoundAndDangerFollowItsSystem()
    {
        ChangeRoom("D");
        Transform flames = Room.Find("Fire");
        Assert.Equal("Fire-off", flames.GetComponent<SpriteRenderer>().sprite.name);
        GoTo(16, 2.5f);
        Assert.Empty(Debug.log);
        Activate(LevelSystem.Fire);
        GoTo(16, 0);
        // Leaving and coming back makes the room apply Fire: the new sprite, the fire sound at
        // 1.00, and a death on the spot that was harmless before.
        ChangeRoom("A");
        ChangeRoom("D");
        Assert.Equal("Fire-on", flames.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("fire 1.00", AudioSource.played);
        GoTo(16, 2.5f);
        Assert.Contains("Fire", Assert.Single(Debug.log));
    }

    [Fact]
    public void FanWithItsBlockerOnBlowsNothing()
    {
        Activate(LevelSystem.Air, LevelSystem.Water);
        ChangeRoom("D");
        Run("D", 110);
        Seconds(1);
        Assert.False(Player.IsPushed);
        Assert.Equal(0, Position.y);
    }

    [Fact]
    public void IceWithoutFireKeepsElectricityFromThePlayer()
    {
        Activate(LevelSystem.Electric);
        ChangeRoom("D");
        ChangeRoom("D");
        Assert.True(Room.Find("Melted Ice").Find("Ice").gameObject.activeSelf);
        GoTo(32, 0);
        Seconds(4);
        Assert.Empty(Debug.log);
    }

    [Fact]
    public void SwitchOfASystemAlreadyOnStartsNothing()
    {
        Activate(LevelSystem.Electric);
        PressSwitch("A");
        Assert.False(MinigameController.inst.isRunning);
        Assert.False(LevelScene.Prompt.activeSelf);
    }

    [Fact]
    public void AGustNeitherReplacesNorEndsAForcedMove()
    {
        // The later gust and a plain FreeControl must leave this forced move in place. Only
        // FreeControl(true) ends it.
        Player.TakeControl(Vector2.zero, true);
        Player.TakeControl(Vector2.up);
        Player.FreeControl();
        Run("", 6);
        Assert.True(Player.IsPushed);
        Assert.Equal(Vector3.zero, Position);
        Player.FreeControl(true);
        Assert.False(Player.IsPushed);
    }
}
