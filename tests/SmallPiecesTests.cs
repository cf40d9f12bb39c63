/*
 * Checks small components directly, without the host's menus. It covers the Crab's state machine
 * over hand-run frames, and single behaviours of MathUtility, the item price comparer, TextItemUI,
 * PressDetectButton and ImageSwapSelectableItem. HostBuilder.Set assigns the named fields these
 * components read, such as anim or uiText.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SmallPiecesTests
{
    public SmallPiecesTests()
    {
        TestGame.Reset();
    }

    [Fact]
    public void TheCrabSpawnsIdlesMovesTurnsAtTheEdgeAndDashesWhenTouched()
    {
        // The crab starts at x -10.5, turned -90 degrees about Y. Its trigger collider is what
        // lets a touching collider set off the dash.
        var crab = new GameObject("Crab");
        crab.transform.position = new Vector3(-10.5f, 0f, 0f);
        crab.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
        var anim = new GameObject("Body").AddComponent<Animation>();
        anim.transform.SetParent(crab.transform);
        crab.AddComponent<SphereCollider>().isTrigger = true;
        var logic = crab.AddComponent<Crab>();
        HostBuilder.Set(logic, "anim", anim);

        // The first frame is spawn and the second is idle with Idle playing. Moving must start
        // within 70 more frames.
        Engine.Frame();
        Assert.Equal(Crab.State.spawn, logic.CurrentState);
        Engine.Frame();
        Assert.Equal(Crab.State.idle, logic.CurrentState);
        Assert.True(anim.IsPlaying("Idle"));
        for (int i = 0; i < 70 && logic.CurrentState != Crab.State.move; i++)
        {
            Engine.Frame();
        }
        Assert.Equal(Crab.State.move, logic.CurrentState);
        // Over 60 frames the crab reaches between -11.1 and -10.8 and ends more than a unit back,
        // so it turned at the edge.
        float lowest = crab.transform.position.x;
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            lowest = System.Math.Min(lowest, crab.transform.position.x);
        }
        Assert.InRange(lowest, -11.1f, -10.8f);
        Assert.True(crab.transform.position.x > lowest + 1f);

        // A collider placed on the crab makes it dash on the next frame, with the Dash clip
        // playing.
        var touch = new GameObject("Foot");
        touch.transform.position = crab.transform.position;
        touch.AddComponent<SphereCollider>();
        Engine.Frame();
        Assert.Equal(Crab.State.dash, logic.CurrentState);
        Assert.True(anim.IsPlaying("Dash"));
    }

    [Fact]
    public void SmallPublicPiecesDoTheirOneThing()
    {
        float x1, x2;
        // Roots come back in ascending order. x² + 1 has no real roots, so both are NaN.
        MathUtility.SolveQuadratic(1f, -3f, 2f, out x1, out x2);
        Assert.Equal(new[] { 1f, 2f }, new[] { x1, x2 });
        MathUtility.SolveQuadratic(1f, 0f, 1f, out x1, out x2);
        Assert.True(float.IsNaN(x1) && float.IsNaN(x2));

        var items = new List<ItemInfo> { new ItemInfo { price = 900 }, new ItemInfo { price = 300 }, new ItemInfo { price = 600 } };
        // The comparer sorts by price, cheapest first.
        items.Sort(new EnemyInfoRandom.ItemCostComparer());
        Assert.Equal(new[] { 300, 600, 900 }, items.Select(item => item.price));

        var go = new GameObject("Widget");
        var text = go.AddComponent<Text>();
        var textItem = go.AddComponent<TextItemUI>();
        HostBuilder.Set(textItem, "uiText", text);
        // Setting TextValue writes straight through to the injected Text.
        textItem.TextValue = "42";
        Assert.Equal("42", text.text);

        var press = go.AddComponent<PressDetectButton>();
        // Pressed follows pointer down and up.
        press.OnPointerDown(new PointerEventData());
        Assert.True(press.Pressed);
        press.OnPointerUp(new PointerEventData());
        Assert.False(press.Pressed);

        var image = go.AddComponent<Image>();
        var swap = go.AddComponent<ImageSwapSelectableItem>();
        var on = new Sprite { name = "on" };
        HostBuilder.Set(swap, "targetImage", image);
        HostBuilder.Set(swap, "selectedSprite", on);
        // Selecting shows selectedSprite. With no other sprite assigned, deselecting leaves the
        // image with none.
        swap.Selected = true;
        Assert.Same(on, image.sprite);
        swap.Selected = false;
        Assert.Null(image.sprite);
    }
}
