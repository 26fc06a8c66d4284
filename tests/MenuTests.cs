/*
 * Checks the menu scene, index 0: dropping the villager on play loads scene 1 after a bar of about
 * three seconds, lifting it cancels the bar, and the switch button turns and then turns back.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void VillagerOnPlayLoadsTheGameAfterTheBar()
    {
        Scene.Load(0);
        Scene.Drag(-2, 0.3f, 2, 0.3f);
        // 2.9 and then 0.2 seconds bracket the load at about three seconds.
        Scene.Do("wait 2.9");
        Assert.Equal(0, Host.Scene);
        Scene.Do("wait 0.2");
        Assert.Equal(1, Host.Scene);
    }

    [Fact]
    public void TakingTheVillagerOffCancelsTheBar()
    {
        Scene.Load(0);
        Scene.Drag(-2, 0.3f, 2, 0.3f);
        Scene.Do("wait 2");
        // Lifting the villager off hides the bar; after dropping it again, 2 seconds do not load,
        // so the timer starts over.
        Scene.Drag(2, -0.1f, -2, -0.1f);
        Assert.Empty(Scene.Shown("Progress"));
        Scene.Drag(-2, -0.1f, 2, -0.1f);
        Scene.Do("wait 2");
        Assert.Equal(0, Host.Scene);
    }

    [Fact]
    public void SwitchTurnsItsButtonAndBack()
    {
        Scene.Load(0);
        // At 0.48 seconds the button has turned 90 degrees about y; by 1.02 seconds the rotation
        // is gone.
        Scene.Do("click Switch", "wait 0.48");
        Assert.Contains("rotation (0, 90,", Scene.Shown("Switch")[0]);
        Scene.Do("wait 0.54");
        Assert.DoesNotContain("rotation", Scene.Shown("Switch")[0]);
    }
}
