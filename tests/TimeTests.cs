/*
 * Checks the day and night cycle, stages, time controls, camera and audio. When night starts after
 * 40 seconds, the light dims, villagers become guards, berries vanish and villager crafts stop,
 * while a wood pile's craft runs on; the next day brings them back. Further tests cover stage
 * raises, pause and speed buttons, the camera's pan and zoom limits, and sound playback by name.
 */
using UnityEngine;
using Xunit;

public class TimeTests
{
    [Fact]
    public void NightFlipsCardsAndDayFlipsThemBack()
    {
        Scene.Load(1);
        var villager = Scene.Spawn(Game.Villager, -6, -4);
        var berry = Scene.Spawn(Game.Berry, -4, -4);
        var tree = Scene.Spawn(Game.Tree, 6, -4);
        var wood = Scene.Spawn(Game.Wood, 2, -4);
        Scene.Spawn(Game.Wood, 4, -4);
        // Two wood start a plank craft, and the berry joins that pile.
        Scene.Drag(4, -3.5f, 2, -3.5f);
        Scene.Drag(-4, -3.5f, 2, -3.5f);
        Scene.Do("mouse 0 -5.5");
        // The villager drops from 5 to 3 health, which it keeps after becoming a guard.
        villager._health.DealDamage(2);
        var hand = Scene.Shown("Clock/Hand")[0];
        // After 20 seconds the clock hand has moved; at 40 night starts with its sounds and a
        // blue-tinted light.
        Scene.Do("wait 20");
        Assert.NotEqual(hand, Scene.Shown("Clock/Hand")[0]);
        Scene.Do("wait 20");
        Assert.Contains("Night start", Scene.Output.ToString());
        Assert.Contains("audio: play cardShuffle", Scene.Output.ToString());
        Assert.Contains("audio: play Combat", Scene.Output.ToString());
        Assert.Contains("light (0.3, 0.3, 0.6, 1)", Scene.Shown("Global Light")[0]);
        Scene.Do("wait 1.5");
        // 1.5 seconds into the night the villager is a guard and the berry is gone, while the wood
        // pile still crafts and the tree and portal are unchanged.
        Assert.Same(Game.Guard, villager.GetInfo());
        Assert.Equal(3, villager._health.CurrHealth);
        Assert.False(berry);
        Assert.True(Scene.Get<Crafting>(wood, "_crafting").IsRunning);
        Assert.Same(Game.Tree, tree.GetInfo());
        Assert.Same(Game.PortalI, PortalCard.Instance.GetInfo());
        // Guard on tree starts no craft at night; after 40 more seconds the guard is a villager
        // again, the craft runs and the day count is 1.
        Scene.Drag(-6, -3.5f, 6, -3.5f);
        Assert.False(Scene.Get<Crafting>(tree, "_crafting").IsRunning);
        Scene.Do("wait 40");
        Assert.Same(Game.Villager, villager.GetInfo());
        Assert.True(Scene.Get<Crafting>(tree, "_crafting").IsRunning);
        Assert.Equal(1, TimeManager.Instance.dayNumber);
    }

    [Fact]
    public void DeadHealthIsResetAndStagesJumpTheDay()
    {
        Scene.Load(1);
        var card = Scene.Spawn(Game.Tree, -6, -4);
        // Turning a tree into a guard gives it the guard's 5 health.
        card.SetInfo(Game.Guard);
        Assert.Equal(5, card._health.CurrHealth);

        var time = TimeManager.Instance;
        // The first raise lifts day 1 to 3, the second leaves day 8 alone, and the third leaves
        // day 1 while the stage count reaches 3.
        time.IncreaseStage();
        Assert.Equal(3, time.dayNumber);
        time.dayNumber = 8;
        time.IncreaseStage();
        Assert.Equal(8, time.dayNumber);
        time.dayNumber = 1;
        time.IncreaseStage();
        Assert.Equal(1, time.dayNumber);
        Assert.Equal(3, time.stageNumber);
    }

    [Fact]
    public void SpaceStopsTimeAndResumesAtSpeedOne()
    {
        Scene.Load(1);
        Scene.Spawn(Game.Villager, -6, -4);
        Scene.Spawn(Game.Tree, -4, -4);
        Scene.Drag(-4, -3.5f, -6, -3.5f);
        Scene.Do("click Speed2");
        Assert.Equal(2, Time.timeScale);
        // Space sets time scale 0, so 10 seconds craft nothing; space again resumes at 1 even
        // though speed 2 was chosen.
        Scene.Do("key space", "wait 10");
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(Scene.Named("Wood"));
        Scene.Do("key space");
        Assert.Equal(1, Time.timeScale);
        // 2.5 seconds at speed 2 cover the five-second craft, giving two wood.
        Scene.Do("click Speed2", "wait 2.5");
        Assert.Equal(2, Scene.Named("Wood").Count);
        Scene.Do("click Speed1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraPansOppositeWithinBoundsAndZoomsInSteps()
    {
        Scene.Load(1);
        var camera = Camera.main;
        // Dragging the view right moves the camera left.
        Scene.Do("mouse 0 -5", "down", "mouse 1 -5", "mouse 3 -5");
        Assert.True(camera.transform.position.x < -0.5f);
        Scene.Do("mouse 9 5", "up");
        // A large drag up and right is held back at the bound, leaving y at -4.375.
        Assert.Equal(-4.375f, camera.transform.position.y, 3);
        // Zooming in stops at size 3, each step out adds one, and zooming out stops at 8.
        Scene.Do("scroll 1", "scroll 1", "scroll 1");
        Assert.Equal(3, camera.orthographicSize);
        Scene.Do("scroll -1");
        Assert.Equal(4, camera.orthographicSize);
        for (int i = 0; i < 6; i++) Scene.Do("scroll -1");
        Assert.Equal(8, camera.orthographicSize);

        // Over a UI button, scrolling and dragging leave the camera as it was.
        Scene.Do("hover Speed1", "scroll 1");
        Assert.Equal(8, camera.orthographicSize);
        var x = camera.transform.position.x;
        Scene.Do("down", "wait 0.1", "mouse -5 0", "mouse -8 0", "up");
        Assert.Equal(x, camera.transform.position.x);
    }

    [Fact]
    public void SoundsPlayByNameAndMusicPausesAndPlays()
    {
        Scene.Load(1);
        AudioManager.ActiveInstance.Play("Portal");
        AudioManager.ActiveInstance.Play("Nothing");
        Scene.Do("click MusicOff");
        Scene.Do("click MusicOn");
        // The range [2..8] skips the first two output lines; an unknown name logs a warning, music
        // off pauses both tracks, and music on plays them.
        Assert.Equal(new[] { "audio: play Portal", "warning: Sound Nothing not found", "audio: pause Exploration", "audio: pause Combat",
            "audio: play Exploration", "audio: play Combat" }, Scene.Output.ToString().Split('\n')[2..8]);
    }
}
