/*
 * Checks PlayProgress as built by PlayProgressCreator: a slider whose own fill follows Value while
 * a second image, CacheFill, follows CacheValue, both as shares of MinValue..MaxValue. Each test
 * starts from Engine.Reset and a freshly created object, so the created state (value 40, cache 60,
 * range 0 to 100) is the shared baseline. The hover test has to run pointer enter, frames and exit
 * in that order, because the value under the mouse is only read in frames run between enter and
 * exit.
 */
using System.Collections.Generic;
using MeldeLor.UI;
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// PlayProgress from its creator: a slider with a buffered fill and a value under the hovering mouse.
public class PlayProgressTests
{
    private readonly GameObject _go;
    private readonly PlayProgress _progress;

    public PlayProgressTests()
    {
        // Reset comes before Create so the mouse position and frame state left by an earlier test
        // cannot reach this object.
        Engine.Reset();
        _go = new PlayProgressCreator().Create();
        _progress = _go.GetComponent<PlayProgress>();
    }

    [Fact]
    public void ValuesDriveTheFillsAndAValuePastTheCacheAsksForIt()
    {
        // The fill positions checked next follow from these numbers: cache 60 of 0..100 puts
        // CacheFill's anchorMax.x at 0.6, and value 40 puts the slider fill at 0.4.
        Assert.Equal((40f, 60f, 0f, 100f), (_progress.Value, _progress.CacheValue, _progress.MinValue, _progress.MaxValue));
        var cache = (RectTransform)_go.transform.Find("Fill Area").GetChild(0);
        Assert.Equal(("CacheFill", 0.6f), (cache.name, cache.anchorMax.x));
        Assert.Equal(0.4f, _progress.Slider.fillRect.anchorMax.x, 5);
        // The handle starts hidden and is shown only while the pointer is over the slider.
        Assert.False(_progress.Slider.handleRect.gameObject.activeSelf);
        int asked = 0;
        _progress.OnRapidCacheRequired.AddListener(() => asked++);
        // 50 is still at or below the cache value 60, so nothing is asked; 70 goes past it and
        // raises OnRapidCacheRequired exactly once.
        _progress.Value = 50;
        Assert.Equal(0, asked);
        _progress.Value = 70;
        Assert.Equal(1, asked);
        _progress.MaxValue = 200;
        // CacheValue is held to MaxValue, so 300 becomes 200 and the cache ratio is 200 / 200 = 1.
        _progress.CacheValue = 300;
        Assert.Equal((200f, 1f), (_progress.CacheValue, _progress.CacheFill.Ratio));
        // A MinValue below zero is raised to 0.
        _progress.MinValue = -10;
        Assert.Equal(0f, _progress.MinValue);
    }

    [Theory]
    [InlineData(Slider.Direction.LeftToRight, 75f)]
    [InlineData(Slider.Direction.RightToLeft, 25f)]
    [InlineData(Slider.Direction.BottomToTop, 75f)]
    [InlineData(Slider.Direction.TopToBottom, 25f)]
    public void HoveringShowsTheHandleAndReportsTheValueUnderTheMouse(Slider.Direction direction, float expected)
    {
        var rect = (RectTransform)_go.transform;
        // Slider.Direction lists BottomToTop and TopToBottom after the two horizontal values, so
        // >= selects the vertical ones.
        bool vertical = direction >= Slider.Direction.BottomToTop;
        rect.sizeDelta = vertical ? new Vector2(20, 160) : new Vector2(160, 20);
        rect.anchoredPosition = new Vector2(300, 200);
        _progress.Slider.direction = direction;
        var values = new List<float>();
        _progress.OnMouseHoverValueChanged.AddListener(values.Add);
        // A quarter of the length from the top/right end, in screen space.
        Engine.SetMousePosition(new Vector2(300, 200) + (vertical ? new Vector2(0, 40) : new Vector2(40, 0)));
        Pointer.Enter(_go);
        Assert.True(_progress.Slider.handleRect.gameObject.activeSelf);
        Engine.RunFrames(2);
        // With a length of 160 and the mouse 40 past the center, it sits 120 from the left or
        // bottom end: 120 / 160 of 0..100 gives 75 for LeftToRight and BottomToTop, and the
        // reversed directions give 25.
        Assert.Equal(new[] { expected }, values);
        // The exit ends the loop: the mouse is not read again.
        Pointer.Exit(_go);
        // The frame after the exit lets the loop stop before the mouse moves; if it still read the
        // mouse, the move to the center would add 50 to the list.
        Engine.RunFrames(1);
        Engine.SetMousePosition(new Vector2(300, 200));
        Engine.RunFrames(2);
        Assert.False(_progress.Slider.handleRect.gameObject.activeSelf);
        Assert.Single(values);
    }

    [Fact]
    public void UnitySliderSkinDressesIt()
    {
        // The expected sprite names come from a fresh SliderSkinDefine, so the test follows that
        // class's values rather than fixed strings.
        new UnitySliderLocalSkinSuite().Apply(_go);
        var define = new SliderSkinDefine();
        // Find takes a path relative to the root, so renaming a part in the creator makes this
        // throw rather than compare the wrong image.
        string Sprite(string path) => _go.transform.Find(path).GetComponent<Image>().sprite.name;
        Assert.Equal(new[] { define.BackgroundNormal, define.FillNormal, define.HandleNormal },
            new[] { Sprite("Background"), Sprite("Fill Area/Fill"), Sprite("Handle Slide Area/Handle") });
        Assert.Equal(define.HandlePressed, _progress.Slider.spriteState.pressedSprite.name);
    }
}
