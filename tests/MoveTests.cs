/*
 * Checks card movement under simulated mouse input: hover lifts a card to z -100 and scales its
 * visual, and drags stack cards into piles. Drops beyond the board are held back, and the portal
 * and play cards stay put. The second test checks how grabbing a middle card splits a pile, and
 * that a pile is not joined to itself.
 */
using UnityEngine;
using Xunit;

public class MoveTests
{
    /// <summary>
    /// Reads the private visual so its scale is checked apart from the card's own transform.
    /// </summary>
    static Transform Visual(Card card) => Scene.Get<CardVizualizer>(card, "_vizualizer").transform;

    [Fact]
    public void HoverPickUpAndDropOnPileOrGround()
    {
        Scene.Load(1);
        var villager = Scene.Spawn(Game.Villager, -6, -4);
        var tree = Scene.Spawn(Game.Tree, -4, -4);
        Scene.Do("mouse -6 -3.5");
        Assert.Equal(-100, villager.transform.position.z);
        Assert.Equal(1.1f, Visual(villager).localScale.x, 3);
        Scene.Do("mouse -8 -5");
        Assert.Equal(0, villager.transform.position.z);
        Assert.Equal(1f, Visual(villager).localScale.x, 3);

        Scene.Drag(-4, -3.5f, -6, -3.5f);
        Assert.Contains("audio: play Pickup", Scene.Output.ToString());
        Assert.Contains("audio: play PutDown", Scene.Output.ToString());
        Assert.Same(tree, villager.GetLastCard());
        Assert.Same(villager, tree.GetTopCard());

        // A drop at x 15 leaves the pile at x 10, so positions are kept inside the board, and the
        // tree stays attached.
        Scene.Drag(-6, -3.5f, 15, 0);
        Assert.Equal(10, villager.transform.position.x, 3);
        Assert.Same(tree, villager.GetLastCard());
        Scene.Drag(10, 0, 7, 0);
        Assert.Equal(7, villager.transform.position.x, 3);

        // Dragging the portal leaves it at the origin; a play card is kinematic, so physics forces
        // never move it.
        Scene.Drag(0, 0.6f, 5, -3);
        Assert.Equal(Vector3.zero, PortalCard.Instance.transform.position);
        Assert.Equal(RigidbodyType2D.Kinematic, Scene.Spawn(Game.Play, 5, -4).GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void PileLinksSplitAndNeverJoinTheirOwnPile()
    {
        Scene.Load(1);
        var top = Scene.Spawn(Game.Villager, -6, -4);
        var middle = Scene.Spawn(Game.Berry, -4, -4);
        var last = Scene.Spawn(Game.Wood, 6, -4);
        Scene.Drag(-4, -3.5f, -6, -3.5f);
        Scene.Drag(6, -3.5f, -6, -3.5f);
        Assert.Same(last, top.GetLastCard());
        Assert.Same(top, last.GetTopCard());

        // Grabbing at y -3.98 takes the berry, the middle card, with the wood below it, and leaves
        // the villager alone.
        Scene.Drag(-6, -3.98f, 4, -3.98f);
        Assert.Same(middle, middle.GetTopCard());
        Assert.Same(last, middle.GetLastCard());
        Assert.Same(top, top.GetLastCard());

        // In the middle card's top strip the circle under the cursor also reaches the card below it.
        Scene.Drag(4, -3.98f, 4, -3.98f);
        // After the drop on its own spot, the wood still sits under the berry and the pile is
        // unchanged.
        Assert.Same(middle, last.GetTopCard());
        Assert.Same(last, middle.GetLastCard());
    }
}
