/*
 * Checks the portal's needs: needed cards dropped on it are counted down and used up. Finishing a
 * stage turns the portal into its next form and moves the stage and day on, and the last plank
 * loads scene 3. Other tests show that an unneeded card just stacks on the portal, and that a dead
 * villager or a broken portal loads the lose scene, whose play card restarts the game.
 */
using Xunit;

public class PortalTests
{
    [Fact]
    public void WoodThenPlankTurnThePortalAndWin()
    {
        Scene.Load(1);
        Scene.Spawn(Game.Wood, -6, -4);
        Scene.Spawn(Game.Wood, -4, -4);
        Scene.Spawn(Game.Plank, 6, -4);
        // The first wood counts 1/2 and is used up, so one wood card remains.
        Scene.Drag(-6, -3.5f, 0, 0.6f);
        Assert.Contains("audio: play Portal", Scene.Output.ToString());
        Assert.Contains("text 1/2", Scene.Shown("Need1/Number")[0]);
        Assert.Single(Scene.Named("Wood"));
        Scene.Drag(-4, -3.5f, 0, 0.6f);
        // The second wood meets the need, so the portal becomes PortalII needing one plank, at
        // stage 1 and day 3.
        Assert.Same(Game.PortalII, PortalCard.Instance.GetInfo());
        Assert.Contains("text 0/1", Scene.Shown("Need1/Number")[0]);
        Assert.Equal(1, TimeManager.Instance.stageNumber);
        Assert.Equal(3, TimeManager.Instance.dayNumber);
        Scene.Drag(6, -3.5f, 0, 0.6f);
        // The plank meets the last need and loads scene 3, with no exception in the output.
        Assert.Equal(3, UnityEngine.Host.Scene);
        Assert.DoesNotContain("exception", Scene.Output.ToString());
    }

    [Fact]
    public void ACardThePortalDoesNotNeedStaysOnIt()
    {
        Scene.Load(1);
        var portal = PortalCard.Instance;
        var berry = Scene.Spawn(Game.Berry, -6, -4);
        Scene.Drag(-6, -3.5f, 0, 0.6f);
        // A berry is not needed, so it stays on the portal's pile instead of being used up.
        Assert.Same(portal, berry.GetTopCard());
        Assert.False(portal.IsRequired(Game.Plank));

        Scene.Spawn(Game.Wood, -6, -4);
        Scene.Drag(-6, -3.5f, 0, 0.6f);
        // Wood dropped while the berry is on the portal is not counted, staying at 0/2, and
        // remains on the pile.
        Assert.Contains("text 0/2", Scene.Shown("Need1/Number")[0]);
        Assert.Same(portal, Scene.Named("Wood")[0].GetTopCard());
    }

    [Fact]
    public void LosingAPlayerOrThePortalLoadsTheLoseSceneAndPlayAgainRestarts()
    {
        Scene.Load(1);
        // Destroying a tree keeps scene 1; 10 damage to the portal loads scene 2 with a You lost
        // title.
        Scene.Spawn(Game.Tree, -6, -4).DestroyCard();
        Scene.Do("wait 0.1");
        Assert.Equal(1, UnityEngine.Host.Scene);
        PortalCard.Instance._health.DealDamage(10);
        Scene.Do("wait 0.1");
        Assert.Equal(2, UnityEngine.Host.Scene);
        Assert.Contains("text You lost", Scene.Shown("Title")[0]);

        Scene.Load(1);
        Scene.Spawn(Game.Villager, -6, -4)._health.DealDamage(5);
        Scene.Do("wait 0.1");
        Assert.Equal(2, UnityEngine.Host.Scene);
        // Dropping the villager on play in the lose scene reloads scene 1 after the same bar of
        // about three seconds.
        Scene.Drag(-2, 0.3f, 2, 0.3f);
        Scene.Do("wait 3.1");
        Assert.Equal(1, UnityEngine.Host.Scene);
    }
}
