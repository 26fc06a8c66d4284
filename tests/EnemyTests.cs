/*
 * Checks night enemies, combat, difficulty selection and health, moving the clock on with wait
 * commands and reading cards back by name. The first test follows rats from their night spawn on
 * the board edge to the portal, then to their removal when day returns. The second stacks a
 * villager and then a guard on a rat, so they trade damage until the rat dies and drops meat. The
 * last two build components directly to check the difficulty lookup by day, the spawn interval
 * curve and the Health rules.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void RatsSpawnOnTheBorderAtNightMoveToThePortalAndDissolveAtDay()
    {
        Scene.Load(1);
        // The first rat appears between 39.9 and 40.1 seconds.
        Scene.Do("wait 39.9");
        Assert.Empty(Scene.Named("Rat"));
        Scene.Do("wait 0.2");
        var rat = Scene.Named("Rat").Single();
        Vector2 start = rat.transform.position;
        // Spawns lie on the border, where the absolute x is 8 or the absolute y is 5.
        Assert.True(Mathf.Abs(start.x) == 8 || Mathf.Abs(start.y) == 5);
        Scene.Do("wait 2");
        // After 2 seconds the rat is at least half a unit closer to the origin.
        Assert.True(((Vector2)rat.transform.position).magnitude < start.magnitude - 0.5f);
        Scene.Do("wait 8.1");
        // After 8.1 more seconds a second rat has joined the first.
        Assert.Contains(Scene.Named("Rat"), other => other != rat);
        Scene.Do("wait 15");
        // Rats reaching the portal lower its health, and the portal's health label prints the same
        // value.
        Assert.True(PortalCard.Instance._health.CurrHealth < 10);
        Assert.Contains("text " + PortalCard.Instance._health.CurrHealth, Scene.Shown("Portal/Visual/HealthIcon/Health")[0]);
        Scene.Do("wait 16.5");
        // 81.7 seconds after load all rats are gone, and 20 more seconds spawn none.
        Assert.Empty(Scene.Named("Rat"));
        Scene.Do("wait 20");
        Assert.Empty(Scene.Named("Rat"));
    }

    [Fact]
    public void FightExchangesDamageAndADeadRatLeavesMeat()
    {
        Scene.Load(1);
        var rat = CardSpawner.Instance.SpawnEnemyCard(Game.Rat, new Vector3(-6, -4, 0));
        var villager = Scene.Spawn(Game.Villager, 6, -4);
        var tree = Scene.Spawn(Game.Tree, 4, -4);
        Scene.Do("wait 0.1");
        Scene.Drag(6, -3.5f, -6, -3.5f);
        Scene.Drag(4, -3.5f, -6, -3.5f);
        // The rat stays put for the 2 seconds of the fight with the villager and tree on it.
        Scene.Do("mouse 0 -5.5", "wait 2");
        Assert.Equal(new Vector2(-6, -4), (Vector2)rat.transform.position);
        Scene.Do("wait 1");
        // After 3 seconds the rat has 1 health and the villager 4, and the villager no longer sits
        // under another card.
        Assert.Equal(1, rat._health.CurrHealth);
        Assert.Equal(4, villager._health.CurrHealth);
        Assert.Same(villager, villager.GetTopCard());
        Scene.Do("wait 2");
        Assert.NotEqual(new Vector2(-6, -4), (Vector2)rat.transform.position);

        var guard = Scene.Spawn(Game.Guard, 6, -4);
        // The guard is dropped half a unit above the rat's current centre, the same offset used to
        // grab cards, so it lands on the moving rat.
        Scene.Drag(6, -3.5f, rat.transform.position.x, rat.transform.position.y + 0.5f);
        Scene.Do("wait 3.1");
        // Within 3.1 seconds the rat is destroyed, the guard keeps 4 health, one meat drops and
        // scene 1 stays loaded.
        Assert.False(rat);
        Assert.Equal(4, guard._health.CurrHealth);
        Assert.Single(Scene.Named("Meat"));
        Assert.Contains("audio: play RatDeath", Scene.Output.ToString());
        Assert.Equal(1, Host.Scene);
    }

    [Fact]
    public void DifficultyIsChosenByDayAndTheCurveSetsTheInterval()
    {
        Scene.Load(1);
        var easy = new DifficultySettings { MaxDaysInfluence = 3 };
        var hard = new DifficultySettings { MinDaysInfluence = 3, MaxDaysInfluence = 10 };
        var manager = new GameObject("Difficulty").AddComponent<DifficultyManager>();
        UnityEditor.Inspector.Set(manager, "StageDifficultySettings", new List<DifficultySettings> { easy, hard });
        // Select is lazy, so each day is set and read only when Assert.Equal enumerates; day 3 is
        // easy's max and hard's min, and hard is chosen.
        var chosen = new[] { 2, 3, 10 }.Select(day =>
        {
            TimeManager.Instance.dayNumber = day;
            return manager.GetStageSettings();
        });
        Assert.Equal(new[] { easy, hard, hard }, chosen);

        var preset = new EnemyCardInfoPresets
        {
            TimePerSpawn_DifCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 2)),
            BaseTimePerSpawn = 10,
            TimePerSpawn_VariationRange = Vector2.zero,
        };
        TimeManager.Instance.dayNumber = 5;
        // Zero variation removes randomness; day 5 of 0 to 10 is halfway, the curve gives 1.5 and
        // so 10 / 1.5.
        Assert.Equal(10 / 1.5f, preset.GetScaledRandomTimePerSpawn(0, 10), 3);
        TimeManager.Instance.dayNumber = 20;
        // Day 20 lies past the range, so the curve's end value 2 applies and 10 / 2 is 5.
        Assert.Equal(5, preset.GetScaledRandomTimePerSpawn(0, 10), 3);
        TimeManager.Instance.dayNumber = 9;
        // Day 9 of 4 to 14 is halfway again, so the result matches day 5 of 0 to 10.
        Assert.Equal(10 / 1.5f, preset.GetScaledRandomTimePerSpawn(4, 14), 3);
    }

    [Fact]
    public void HealthIgnoresDamageAtZeroOrWhenDeadAndDiesAtZero()
    {
        Scene.Load(1);
        var health = new GameObject("Health").AddComponent<Health>();
        int deaths = 0;
        health.OnDeath.AddListener(() => deaths++);
        // Damage before InitHealth leaves health at 0 and counts no death.
        health.DealDamage(3);
        Assert.Equal(0, health.CurrHealth);
        health.InitHealth(3);
        // Zero damage changes nothing; 2 and then 1 reach zero and fire OnDeath once, and more
        // damage fires no second death.
        health.DealDamage(0);
        Assert.Equal(3, health.CurrHealth);
        health.DealDamage(2);
        Assert.Equal(0, deaths);
        health.DealDamage(1);
        Assert.Equal(1, deaths);
        health.DealDamage(1);
        Assert.Equal(1, deaths);
    }
}
