/*
 * Exercises crafting end to end through the Scene helper: cards are spawned, stacked by simulated
 * mouse drags and the clock is moved on with wait commands. Results are then read back as live
 * cards by name through their colliders. The tests cover villager and tree making two wood and
 * then a plank, progress that survives a pile update but stops when the pile is split, recipe
 * lookup, and the codex panel. Each test calls Scene.Load first, which resets output capture and
 * time scale.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class CraftTests
{
    [Fact]
    public void VillagerAndTreeMakeTwoWoodThenTwoWoodMakeAPlank()
    {
        Scene.Load(1);
        var villager = Scene.Spawn(Game.Villager, -6, -4);
        var tree = Scene.Spawn(Game.Tree, -4, -4);
        // Dropping the villager on the tree stacks them and starts the craft, which the Production
        // sound in the captured output confirms.
        Scene.Drag(-6, -3.5f, -4, -3.5f);
        Assert.Contains("audio: play Production", Scene.Output.ToString());
        // The mouse moves to an empty spot so no card stays hovered; 4.9 and then 0.2 seconds
        // bracket the finish at about five seconds.
        Scene.Do("mouse 0 -5.5", "wait 4.9");
        Assert.Empty(Scene.Named("Wood"));
        Scene.Do("wait 0.2");
        Assert.Contains("audio: play ProductFinished", Scene.Output.ToString());
        // A destroyed Unity object compares as false, so the tree is used up while the villager is
        // left alone in its pile.
        Assert.False(tree);
        Assert.True(villager);
        Assert.Same(villager, villager.GetLastCard());
        // Sorting the x positions makes the check independent of the order the two wood cards were
        // spawned in.
        var wood = Scene.Named("Wood").Select(c => c.transform.position.x).OrderBy(x => x).ToArray();
        Assert.Equal(new[] { -5f, -4f }, wood);

        // Both wood cards are dropped on the same empty spot, so the second lands on the first and
        // the pile matches the two-wood recipe.
        Scene.Drag(-5, -3.5f, 5, -3.5f);
        Scene.Drag(-4, -3.5f, 5, -3.5f);
        // 5.1 seconds covers a five-second plank craft; both wood cards are used up and one plank
        // remains.
        Scene.Do("mouse 0 -5.5", "wait 5.1");
        Assert.Empty(Scene.Named("Wood"));
        Assert.Single(Scene.Named("Plank"));
    }

    [Fact]
    public void CraftingKeepsItsProgressForTheSameRecipeAndStopsWhenThePileBreaks()
    {
        Scene.Load(1);
        var villager = Scene.Spawn(Game.Villager, -6, -4);
        Scene.Spawn(Game.Tree, -4, -4);
        // The tree is dropped on the villager here, the reverse of the first test, and the same
        // recipe still runs.
        Scene.Drag(-4, -3.5f, -6, -3.5f);
        Scene.Do("mouse 0 -5.5", "wait 3");
        // The pile update comes 3 seconds in; 3 plus 2.1 seconds still reach the finish, so
        // progress was kept, not restarted.
        villager.OnPileChange();
        Scene.Do("wait 2.1");
        Assert.Equal(2, Scene.Named("Wood").Count);

        var other = Scene.Spawn(Game.Villager, 5, -4);
        var tree = Scene.Spawn(Game.Tree, 7, -4);
        var crafting = Scene.Get<Crafting>(other, "_crafting");
        Scene.Drag(7, -3.5f, 5, -3.5f);
        Assert.True(crafting.IsRunning);
        Scene.Do("wait 2");
        // Grabbing lower, at y -3.98, takes the tree off the villager and must stop the running
        // craft.
        Scene.Drag(5, -3.98f, 7, -3.98f);
        Assert.False(crafting.IsRunning);
        Scene.Do("wait 4");
        // Six seconds in all have passed and the tree still exists, so the split left no craft to
        // finish.
        Assert.True(tree);

        var berry = Scene.Spawn(Game.Berry, 3, -4);
        // Berry on villager matches no recipe, so the stack forms with the villager on top but
        // nothing starts.
        Scene.Drag(3, -3.5f, 5, -3.5f);
        Assert.Same(other, berry.GetTopCard());
        Assert.False(crafting.IsRunning);
    }

    [Fact]
    public void RecipeLookupSortsByNameCountsTwiceAndTakesTheFirstMatch()
    {
        Scene.Load(1);
        var manager = CardRecepiesManager.Instance;
        // Lookup ignores list order: villager with tree finds wood, and two wood find a plank.
        Assert.Same(Game.Wood, manager.FindRecipe(new List<CardInfo> { Game.Villager, Game.Tree }).ResultCards[0]);
        Assert.Same(Game.Plank, manager.FindRecipe(new List<CardInfo> { Game.Wood, Game.Wood }).ResultCards[0]);
        // Counts must match exactly: one or three wood find nothing, and an unknown pair returns
        // null.
        Assert.Null(manager.FindRecipe(new List<CardInfo> { Game.Wood }));
        Assert.Null(manager.FindRecipe(new List<CardInfo> { Game.Wood, Game.Wood, Game.Wood }));
        Assert.Null(manager.FindRecipe(new List<CardInfo> { Game.Villager, Game.Berry }));

        // Two recipes with the same single-wood input, meat first, check that the first match in
        // list order wins.
        var recipes = ScriptableObject.CreateInstance<CardRecepies>();
        foreach (var result in new[] { Game.Meat, Game.Berry })
            recipes.Recipes.Add(new CardRecipe().Set("RequiredCards", new List<CardInfo> { Game.Wood }).Set("ResultCards", new List<CardInfo> { result }));
        // The lookup runs on this new component with its own recipe list, not on
        // CardRecepiesManager.Instance.
        var other = new GameObject("Other").AddComponent<CardRecepiesManager>().Set("_recipes", recipes);
        Assert.Same(Game.Meat, other.FindRecipe(new List<CardInfo> { Game.Wood }).ResultCards[0]);
    }

    [Fact]
    public void CodexListsEachRecipeWithCountsAndHoverGrowsTheButton()
    {
        Scene.Load(1);
        var recipes = Scene.Get<CardRecepies>(CardRecepiesManager.Instance, "_recipes");
        var three = new CardRecipe().Set("RequiredCards", new List<CardInfo> { Game.Berry, Game.Tree, Game.Tree, Game.Villager })
            .Set("ResultCards", new List<CardInfo> { Game.Meat });
        recipes.Recipes.Add(three);
        Scene.Do("click Codex");
        // Removing the recipe right after the click restores the scene's recipe list, while the
        // codex rows already built still show it.
        recipes.Recipes.Remove(three);
        // Each RecipeItem text line is cut after " text ", whose 6 characters are skipped, giving
        // a card name and then its count.
        var texts = Scene.Shown("RecipeItem").Where(l => l.Contains(" text ")).Select(l => l.Substring(l.IndexOf(" text ") + 6).Trim());
        Assert.Equal(new[] { "Tree", "1", "Villager", "1", "Wood", "2", "Wood", "2", "Plank", "1", "Berry", "1", "Tree", "3", "Meat", "1" }, texts);
        // Half a second of hover grows the button to scale 1.3.
        Scene.Do("hover Codex", "wait 0.5");
        Assert.Contains("scale (1.3, 1.3, 1.3)", Scene.Shown("Canvas/Codex ")[0]);
        // Moving away lets the button shrink back, and a second click closes the codex so no items
        // are shown.
        Scene.Do("mouse 0 -5", "wait 0.5", "click Codex");
        Assert.DoesNotContain("scale", Scene.Shown("Canvas/Codex ")[0]);
        Assert.Empty(Scene.Shown("RecipeItem"));
    }
}
