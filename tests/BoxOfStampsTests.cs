/*
 * xUnit tests put a box of stamps through states and check the triple from Program.State against
 * set numbers. A box can be held by a sprinting player, jiggled, dropped at chosen x positions,
 * updated for a frame, saved and loaded. The constructor gives every test a new
 * StartOfRound.Instance, because xUnit makes a new class instance per test and some cases change
 * that shared static.
 */
using System.Reflection;
using BepInEx;
using GameNetcodeStuff;
using SigurdsScrap.Content.Items.BoxOfStamps;
using UnityEngine;
using volatileEmployees;
using Xunit;

public class BoxOfStampsTests
{
    public BoxOfStampsTests() => StartOfRound.Instance = new StartOfRound();

    /// <summary>
    /// Every box starts held by a sprinting player, the state in which a jiggle lowers its value.
    /// Single cases then undo one part of that state.
    /// </summary>
    private static BoxOfStamps Held(int value)
    {
        var box = Program.Spawn(value);
        box.playerHeldBy = new GameObject().AddComponent<PlayerControllerB>();
        box.playerHeldBy.isSprinting = true;
        return box;
    }

    /// <summary>
    /// Only x is set, so two drops differ only along x.
    /// </summary>
    private static void DropAt(BoxOfStamps box, float x)
    {
        box.transform.position = new Vector3(x, 0f, 0f);
        box.PlayDropSFX();
    }

    /// <summary>
    /// The drops land at x = 5, 10 and 15, each 5 from the one before. The tests expect these three
    /// to leave the state at (150, 0, 0).
    /// </summary>
    private static BoxOfStamps HeldAfterThreeFarDrops()
    {
        var box = Held(150);
        for (int drop = 1; drop <= 3; drop++)
        {
            DropAt(box, 5f * drop);
        }
        return box;
    }

    [Fact]
    public void PluginLoadsAsTheLoaderAddsIt()
    {
        Assert.Equal("jalmedex.SigurdsScrap", typeof(Plugin).GetCustomAttribute<BepInPlugin>().GUID);
        // AddComponent runs Plugin's Awake through the stub, so this line fails if that Awake
        // throws.
        Assert.NotNull(new GameObject().AddComponent<Plugin>());
    }

    [Fact]
    public void SprintShakeLowersValueInStepsUpToSix()
    {
        var box = Held(150);
        box.JiggleItemEffect(1f);
        Assert.Equal((135, 1, 1), Program.State(box));
        // Seven more shakes make eight in all, but the steps stop at six: 150 - 6 × 15 = 60.
        for (int i = 0; i < 7; i++)
        {
            box.JiggleItemEffect(1f);
        }
        Assert.Equal((60, 6, 6), Program.State(box));
    }

    [Fact]
    public void FourthFarDropShakes()
    {
        var box = HeldAfterThreeFarDrops();
        Assert.Equal((150, 0, 0), Program.State(box));
        // The fourth drop, at x = 20, is again 5 from the last, and it is the first drop to shake
        // the box.
        DropAt(box, 20f);
        Assert.Equal((135, 1, 1), Program.State(box));
    }

    [Fact]
    public void JuggleSettlesOverFrames()
    {
        var box = HeldAfterThreeFarDrops();
        // One Update with an 18-second frame runs before the fourth drop, and afterwards that drop
        // no longer shakes the box.
        Time.deltaTime = 18f;
        box.Update();
        DropAt(box, 20f);
        Assert.Equal((150, 0, 0), Program.State(box));
    }

    [Fact]
    public void SaveAndLoadRebuildStepWithoutSound()
    {
        var box = Held(150);
        box.JiggleItemEffect(1f);
        // The saved number is 15, which equals the 150 - 135 taken off by the one step.
        Assert.Equal(15, box.GetItemDataToSave());
        var loaded = Program.Spawn(135);
        loaded.LoadItemSaveData(15);
        // Loading 15 onto a box already worth 135 gives back one step and keeps the value at 135.
        // The third part stays 0.
        Assert.Equal((135, 1, 0), Program.State(loaded));
    }

    [Theory]
    [InlineData("walking")]
    [InlineData("not held")]
    [InlineData("ship phase")]
    [InlineData("level 3")]
    [InlineData("under 10")]
    [InlineData("not owner")]
    public void JiggleChangesNothingWhen(string condition)
    {
        // The under 10 case starts at 5. Every other case starts at 150 and changes one condition.
        var box = Held(condition == "under 10" ? 5 : 150);
        switch (condition)
        {
            case "walking": box.playerHeldBy.isSprinting = false; break;
            case "not held": box.playerHeldBy = null; break;
            case "ship phase": StartOfRound.Instance.inShipPhase = true; break;
            case "level 3": StartOfRound.Instance.currentLevelID = 3; break;
            case "not owner": box.IsOwner = false; break;
        }
        int value = box.scrapValue;
        box.JiggleItemEffect(1f);
        Assert.Equal((value, 0, 0), Program.State(box));
    }

    [Fact]
    public void CloseDropsAndZeroSaveChangeNothing()
    {
        var box = Held(150);
        // Serialize sets juggleDistance to 2 by name. The drops at x = 1, 2, 3 and 4 are each 1
        // apart, and all four leave the state unchanged.
        Program.Serialize(box, "juggleDistance", 2f);
        for (int drop = 1; drop <= 4; drop++)
        {
            DropAt(box, drop);
        }
        Assert.Equal((150, 0, 0), Program.State(box));
        // Save data of 0 changes neither the value nor the step count.
        box.LoadItemSaveData(0);
        Assert.Equal((150, 0, 0), Program.State(box));
    }
}
