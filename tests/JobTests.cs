/*
 * Drives the freshly built level through SceneTest's helpers, which hold keys and step frames at
 * 60 to a second. Each job is checked by what it leaves behind: the player's position and room,
 * the camera, the level's light, the minigame's objects, the emoji sprite, Debug.log and
 * AudioSource.played. Every test starts from the scene that SceneTest's constructor loads and
 * steps twice, with the log and sound list emptied, so asserted counts cover only the test's own
 * actions.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of shared/jobs.md, in its order.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void WalksAndJumps()
    {
        // GoTo assumes one unit per 12 frames, so 30 frames of D carry the player from x 0 to 2.5.
        // The last argument compares to two decimals.
        Run("D", 30);
        Assert.Equal(2.5f, Position.x, 2);
        Run("Space", 1);
        Assert.True(Player.IsJumping);
        Run("", 30);
        Assert.False(Player.IsJumping);
    }

    [Fact]
    public void DoorPansAndWalksIntoTheNextRoom()
    {
        ChangeRoom("D");
        Assert.Equal("Workshop", Room.name);
        Assert.Equal(new Vector3(16, 0, -10), Camera.main.transform.position);
        Assert.True(Position.x > 9);
        Assert.False(Player.IsPushed);
    }

    [Fact]
    public void RoomLightIsOverriddenAndGivenBack()
    {
        // The light is fetched before the rooms change, so the same component is checked in the
        // Cellar and again after coming back to the Workshop, where white and 1 must be restored.
        Light light = Level.Inst.GetComponent<Light>();
        ChangeRoom("D");
        ChangeRoom("D");
        Assert.Equal("Cellar", Room.name);
        Assert.Equal(0.4f, light.intensity);
        ChangeRoom("A");
        Assert.Equal("Workshop", Room.name);
        Assert.Equal(Color.white, light.color);
        Assert.Equal(1, light.intensity);
    }

    [Fact]
    public void SwitchMinigameWonTurnsTheSystemOn()
    {
        PressSwitch("A");
        Assert.True(MinigameController.inst.isRunning);
        Assert.True(Player.IsPushed);
        // 9.1 seconds is 546 frames with no keys held. Surviving them should win, turn Electric
        // on, show one heart and hand control back.
        Seconds(9.1f);
        Assert.True(Level.Inst.IsSystemActive(LevelSystem.Electric));
        Assert.Equal("one-heart", LevelScene.Emoji.sprite.name);
        Assert.False(Player.IsPushed);
    }

    [Fact]
    public void SurvivalObjectsAppearAtTheirTimesAndTurnOnResetsThem()
    {
        PressSwitch("A");
        Transform root = LevelRoot("Electric Minigame");
        GameObject simple = root.Find("Simple Projectile").gameObject;
        GameObject zigzag = root.Find("Zigzag Projectile").gameObject;
        Assert.True(simple.activeSelf);
        Assert.False(zigzag.activeSelf);
        // These 24 frames and the 0.2 seconds after them put the check 0.6 seconds after the
        // press. By then the zigzag should be out and the homing one not yet.
        Run("W", 24);
        Seconds(0.2f);
        Assert.True(zigzag.activeSelf);
        Assert.False(root.Find("Homing Projectile").gameObject.activeSelf);
        Seconds(4);
        Assert.False(MinigameController.inst.isRunning);
        // Once the minigame has ended, F must set the simple projectile back at (8, 2, 0) and hide
        // the zigzag again.
        Run("F", 1);
        Assert.Equal(new Vector3(8, 2, 0), simple.transform.localPosition);
        Assert.False(zigzag.activeSelf);
    }

    [Fact]
    public void ScrollingLevelScrollsStopsWhenPausedAndResets()
    {
        PressSwitch("W");
        Transform root = LevelRoot("Fire Minigame");
        Seconds(1);
        // Near x -2 after one second means the root scrolls left about 2 units a second, compared
        // to one decimal.
        Assert.Equal(-2, root.localPosition.x, 1);
        Run("S", 36);
        Seconds(3.2f);
        float pausedAt = root.localPosition.x;
        Run("", 10);
        // Ten more frames must leave a paused root where it was. A second later the game is lost,
        // and F puts the root back at zero.
        Assert.Equal(pausedAt, root.localPosition.x);
        Seconds(1);
        Assert.Equal("sweat", LevelScene.Emoji.sprite.name);
        Run("F", 1);
        Assert.Equal(Vector3.zero, root.localPosition);
    }

    [Fact]
    public void ProjectilesGrowFlyZigzagHomeAndAHitLoses()
    {
        PressSwitch("A");
        Transform root = LevelRoot("Electric Minigame");
        Transform simple = root.Find("Simple Projectile");
        Run("", 15);
        // A quarter second in, the simple projectile is still growing in place at x 8. 2.6 seconds
        // later it should have flown left into 0..6 at an unchanged height of 2.
        Assert.InRange(simple.localScale.x, 0.3f, 0.7f);
        Assert.Equal(8, simple.localPosition.x);
        Seconds(2.6f);
        Assert.InRange(simple.localPosition.x, 0, 6);
        Assert.Equal(2, simple.localPosition.y);
        Assert.True(root.Find("Zigzag Projectile").localPosition.y < -2);
        Seconds(2.1f);
        Run("D", 6);
        Run("W", 90);
        Assert.True(root.Find("Homing Projectile").localPosition.x > 0);
        Seconds(1.1f);
        Assert.Equal("sweat", LevelScene.Emoji.sprite.name);
        Assert.False(Level.Inst.IsSystemActive(LevelSystem.Electric));
    }

    [Fact]
    public void BlowerLiftsThePopoutPlayerOverTheWall()
    {
        PressSwitch("W");
        Seconds(3.3f);
        Assert.True(PopoutPlayerController.inst.rbRef.velocity.y > 1);
        Seconds(6);
        Assert.True(Level.Inst.IsSystemActive(LevelSystem.Fire));
    }

    [Fact]
    public void HazardOnMaxKillsAndThePlayerComesBackWhereItEntered()
    {
        ChangeRoom("D");
        float entry = Position.x;
        GoTo(16, -2.1f);
        Assert.Contains("Spikes", Assert.Single(Debug.log));
        // Exactly one log line naming the spikes is expected, and the player must be back within
        // 0.01 of the x where it entered the room.
        Assert.InRange(Position.x, entry - 0.01f, entry + 0.01f);
    }

    [Fact]
    public void FanBlowsThePlayerAndHandsControlBack()
    {
        Activate(LevelSystem.Air);
        ChangeRoom("D");
        // 110 frames of D walk about 9.2 units at plain speed. A second later control is back, and
        // the player has been blown below y -3.4.
        Run("D", 110);
        Assert.True(Player.IsPushed);
        Seconds(1);
        Assert.False(Player.IsPushed);
        Assert.True(Position.y < -3.4f);
    }

    [Fact]
    public void MovingBlockIsPushedThenShrinksAwayWithAStar()
    {
        Activate(LevelSystem.Air);
        ChangeRoom("D");
        Transform block = Room.Find("Moving Block");
        // The block should be moving down by 2.5 seconds, show its star by 3.8 seconds and be gone
        // by 5 seconds.
        Seconds(2.5f);
        Assert.True(block.localPosition.y < 0);
        Seconds(1.3f);
        Assert.True(block.Find("Star").gameObject.activeSelf);
        Seconds(1.2f);
        Assert.False(block.gameObject.activeSelf);
    }

    [Fact]
    public void MeltedIceTrapElectrifiesTheWater()
    {
        Activate(LevelSystem.Fire, LevelSystem.Electric);
        ChangeRoom("D");
        ChangeRoom("D");
        Transform trap = Room.Find("Melted Ice");
        Assert.False(trap.Find("Ice").gameObject.activeSelf);
        GoTo(31, 0);
        Seconds(2);
        Assert.Contains("Electricity", Assert.Single(Debug.log));
    }

    [Fact]
    public void SpeedPadDoublesTheSpeedWhileElectricIsOn()
    {
        Activate(LevelSystem.Electric);
        ChangeRoom("D");
        Run("D", 30);
        float before = Position.x;
        Run("D", 30);
        // With Electric on, the same 30 frames must cover 5 units, twice the 2.5 of WalksAndJumps.
        Assert.Equal(5, Position.x - before, 1);
    }

    [Fact]
    public void ObjectsFollowTheirSystemOnRoomEntry()
    {
        // The hall's Transform is kept because Room follows the player, so the return checks the
        // same objects.
        Transform hall = Room;
        Assert.True(hall.Find("Cobweb").gameObject.activeSelf);
        Activate(LevelSystem.Air, LevelSystem.Electric);
        ChangeRoom("D");
        ChangeRoom("A");
        Assert.False(hall.Find("Cobweb").gameObject.activeSelf);
        Assert.True(hall.Find("Lamp").Find("Lamp On").gameObject.activeSelf);
        Assert.False(hall.Find("Lamp").Find("Lamp Off").gameObject.activeSelf);
    }

    [Fact]
    public void AutoMoverSwingsInXAndY()
    {
        Transform dust = Room.Find("Dust");
        // The seeds are replaced as soon as a sum falls below 9 or rises above 0. Over 400 frames,
        // about 6.7 seconds, x plus y should span 6 to 10.
        float lowest = 9;
        float highest = 0;
        for (int i = 0; i < 400; i++)
        {
            Run("", 1);
            lowest = Math.Min(lowest, dust.localPosition.x + dust.localPosition.y);
            highest = Math.Max(highest, dust.localPosition.x + dust.localPosition.y);
        }
        Assert.Equal(6, lowest, 1);
        Assert.Equal(10, highest, 1);
    }

    [Fact]
    public void AmbientBlipsAreQuietAndNoneWhileAMinigameRuns()
    {
        Seconds(7.1f);
        // Sounds are listed as name and volume to two decimals, so a blip at volume 0.25 ends in "
        // 0.25".
        Assert.Contains(AudioSource.played, sound => sound.EndsWith(" 0.25"));
        PressSwitch("A");
        AudioSource.played.Clear();
        Seconds(7.5f);
        Assert.Empty(AudioSource.played);
    }

    [Fact]
    public void ExitWithAllSystemsOnRestartsTheLevelOnce()
    {
        Activate(LevelSystem.Electric, LevelSystem.Fire, LevelSystem.Water, LevelSystem.Air);
        Level before = Level.Inst;
        Run("A S", 30);
        Run("F", 30);
        Assert.True(Player.IsPushed);
        // A single jingle shows the exit fires once, although F is held for 30 frames.
        Assert.Single(AudioSource.played, sound => sound.StartsWith("jingle"));
        Seconds(2.1f);
        Assert.Equal("two-hearts", LevelScene.Emoji.sprite.name);
        Seconds(3);
        Assert.NotSame(before, Level.Inst);
        Assert.False(Level.Inst.IsSystemActive(LevelSystem.Electric));
        // After the reload, Level.Inst is a new object with Electric off and the player at the
        // origin.
        Assert.Equal(Vector3.zero, Position);
    }

    [Fact]
    public void StartRunsTheLevelFromTypedKeys()
    {
        Console.SetIn(new StringReader("A 30\nF\n"));
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Main();
        string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // 30 frames of A move the player from 0 to -2.5, printed with two decimals.
        Assert.Contains("room=Hall pos=(-2.50, 0.00, 0.00)", lines[0]);
        Assert.Contains("minigame=running", lines[1]);
    }
}
