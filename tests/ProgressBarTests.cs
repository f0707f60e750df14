/*
 * Checks ProgressBar as built by ProgressBarCreator: how StyleMode and Direction lay out the
 * created hierarchy, how Value, MinValue and MaxValue hold one another in range, and how
 * DefaultProgressDisplay turns the value into the Text percentage and the ring fill amount. The
 * constructor records the argument of every OnProgressValueChanged and OnStyleValueChanged call in
 * lists, so tests can assert the exact sequence of events the setters raise, not just the final
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class ProgressBarTests
{
    private readonly GameObject _root;
    private readonly ProgressBar _bar;
    private readonly List<float> _values = new List<float>();
    private readonly List<StyleMode> _styles = new List<StyleMode>();

    // A created bar: 0..100 at 60, its Text showing the percentage.
    public ProgressBarTests()
    {
        Engine.Reset();
        _root = new ProgressBarCreator().Create();
        _bar = _root.GetComponent<ProgressBar>();
        _bar.OnProgressValueChanged.AddListener(_values.Add);
        _bar.OnStyleValueChanged.AddListener(_styles.Add);
    }

    private RectTransform Root => (RectTransform)_root.transform;
    /// <summary>
    /// Part casts the Find result, so a wrong path gives null and the first member access on it
    /// throws.
    /// </summary>
    private RectTransform Part(string path) => (RectTransform)_root.transform.Find(path);

    [Fact]
    public void LinerAndRingStylesLayOutTheBar()
    {
        // Liner: the bar is 160 by 20, the background spans the middle half of the height (anchors
        // 0.25 to 0.75), the text sits 30 to the right, and the tiled fill ends at 60 / 100 = 0.6.
        _bar.StyleMode = StyleMode.Liner;
        Assert.Equal(new Vector2(160, 20), Root.sizeDelta);
        Assert.Equal((new Vector2(0, 0.25f), new Vector2(1, 0.75f)), (Part("Background").anchorMin, Part("Background").anchorMax));
        Assert.Equal(new Vector3(30, 0, 0), Part("Text").anchoredPosition3D);
        Assert.Equal(Image.Type.Tiled, Part("Fill Area/Fill").GetComponent<Image>().type);
        Assert.Equal(0.6f, Part("Fill Area/Fill").anchorMax.x, 4);

        // Ring: a 100 by 100 square with a filled rather than tiled fill image, the handle hidden
        // and the first four children stretched to the full square.
        _bar.StyleMode = StyleMode.Ring;
        Assert.Equal(new Vector2(100, 100), Root.sizeDelta);
        Assert.Equal(Image.Type.Filled, Part("Fill Area/Fill").GetComponent<Image>().type);
        Assert.False(Part("Handle Slide Area/Handle").gameObject.activeSelf);
        Assert.All(Enumerable.Range(0, 4).Select(i => (RectTransform)_root.transform.GetChild(i)),
            child => Assert.Equal(new Vector2(100, 100), child.rect.size));
        Assert.Equal(TextAnchor.MiddleCenter, Part("Text").GetComponent<Text>().alignment);
        // Each of the two assignments raised the style event once, in order.
        Assert.Equal(new[] { StyleMode.Liner, StyleMode.Ring }, _styles);
    }

    [Fact]
    public void VerticalRotatesTheBarAndKeepsTheTextUpright()
    {
        _bar.Direction = Direction.Vertical;
        // The root turns 90 degrees while the text turns 270, adding up to a full turn, so the
        // text reads upright on the vertical bar.
        Assert.Equal((90f, 270f), (Root.localRotation.eulerAngles.z, Part("Text").localRotation.eulerAngles.z));
        _bar.Direction = Direction.Horizontal;
        Assert.Equal((0f, 0f), (Root.localRotation.eulerAngles.z, Part("Text").localRotation.eulerAngles.z));
    }

    [Fact]
    public void ValueAndRangeAreClampedAndRaiseTheValueEvent()
    {
        _bar.Value = 150;
        Assert.Equal(100, _bar.Value);
        _bar.MinValue = -5;
        Assert.Equal(0, _bar.MinValue);
        // A MinValue above MaxValue is held at MaxValue: 300 becomes 100.
        _bar.MinValue = 300;
        Assert.Equal(100, _bar.MinValue);
        _bar.MinValue = 0;
        _bar.MaxValue = 60;
        Assert.Equal(60, _bar.Value);
        _bar.MinValue = 50;
        // A MaxValue below MinValue is raised to MinValue 50, which pulls Value down from 60 to
        // 50.
        _bar.MaxValue = 10;
        Assert.Equal((50f, 50f), (_bar.MaxValue, _bar.Value));
        // Every range or value assignment raises the event with the current value, even when it
        // did not change: 150 gives 100, MinValue -5, 300 and 0 each repeat 100, MaxValue 60 gives
        // 60, MinValue 50 repeats 60 and MaxValue 10 gives 50.
        Assert.Equal(new float[] { 100, 100, 100, 100, 60, 60, 50 }, _values);
    }

    [Fact]
    public void DefaultDisplayShowsThePercentageAndFillsTheRing()
    {
        var text = Part("Text").GetComponent<Text>();
        // The created value 60 in 0..100 is shown with two decimals.
        Assert.Equal("60.00%", text.text);

        _bar.StyleMode = StyleMode.Ring;
        var fill = Part("Fill Area/Fill").GetComponent<Image>();
        Assert.Equal((Image.Type.Filled, 0.6f), (fill.type, fill.fillAmount));
        _bar.MaxValue = 80;
        // 60 in 0..80 is 75 percent, so a range change alone updates the text.
        Assert.Equal("75.00%", text.text);

        _root.GetComponent<DefaultProgressDisplay>().enabled = false;
        // With the display component disabled the text is not updated: value 10 of 0..80 would
        // read 12.50%, but 75.00% stays.
        _bar.Value = 10;
        Assert.Equal("75.00%", text.text);
    }
}
