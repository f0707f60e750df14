/*
 * Tests SliderExtension on a created Slider: node styles lay out, colour and label their nodes
 * from the slider's range, width and value; the extremum, label, popover and input-field add-ons
 * show and set the value; the transition swap and the local skin suite dress the parts. Every test
 * starts from the constructor's fixture, and its assertions depend on the parts following each
 * property change.
 */
using System;
using System.Globalization;
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class SliderTests
{
    private readonly GameObject _root;
    private readonly Slider _slider;
    private readonly SliderExtension _ext;
    private readonly RectTransform _group;
    private readonly Sprite _on, _off, _rectOn, _rectOff;

    // A created slider, 300 wide, 0..200 at 50.
    public SliderTests()
    {
        Engine.Reset();
        _root = new SliderCreator().Create();
        ((RectTransform)_root.transform).sizeDelta = new Vector2(300, 20);
        _group = (RectTransform)_root.transform.Find("Node/NodeGroup");
        _slider = _root.GetComponent<Slider>();
        _slider.maxValue = 200;
        _slider.value = 50;
        _ext = _root.GetComponent<SliderExtension>();
        Engine.RunFrames(1);
        // Two 12 by 6 sprites for circle nodes and two 20 by 6 for rectangle nodes, so a node's
        // size shows which texture it took.
        Sprite[] sprites = new[] { 12, 12, 20, 20 }.Select((w, i) =>
            Sprite.Create(new Texture2D(w, 6), new Rect(0, 0, w, 6), Vector2.zero)).ToArray();
        _on = sprites[0]; _off = sprites[1]; _rectOn = sprites[2]; _rectOff = sprites[3];
    }

    private string Text(string path) => _root.transform.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Inactive children are included, so nodes and labels are found even when hidden.
    /// </summary>
    private Image[] Nodes => _group.GetComponentsInChildren<Image>(true);
    private Text[] NodeLabels => _group.GetComponentsInChildren<Text>(true);

    [Fact]
    public void NodeStylesLayOutColourAndLabelTheNodes()
    {
        _ext.Style = SliderStyle.CircleNode;
        var style = (NodeSliderStyle)_ext.CurrentStyle;
        style.NodeNormalColor = Color.red;
        _ext.NodeIcon.CircleNormalSprite = _on;
        _ext.NodeIcon.CircleDisableSprite = _off;
        _ext.ShowEnum = ShowEnum.ShowAll;

        Assert.Equal(SliderStyle.CircleNode, _ext.Style);
        // Four segments over 300 pixels put a node every 75; the labels step the 0..200 range by
        // 50.
        Assert.Equal(new float[] { 0, 75, 150, 225, 300 }, Nodes.Select(n => n.rectTransform.anchoredPosition.x));
        // Nodes at or below the value of 50 get the normal colour and sprite: 0 and 50, the first
        // two.
        Assert.Equal(new[] { true, true, false, false, false }, Nodes.Select(n => n.color == Color.red));
        Assert.Equal(new[] { _on, _on, _off, _off, _off }, Nodes.Select(n => n.sprite));
        Assert.Equal(new[] { "0", "50", "100", "150", "200" }, NodeLabels.Select(t => t.text));
        Assert.All(NodeLabels, t => Assert.True(t.enabled));
        Assert.Equal(new[] { "0", "200" }, new[] { Text("Extremum/Min"), Text("Extremum/Max") });

        // The rectangle nodes take the rectangle sprites and their texture size.
        _ext.NodeIcon.RectangleNormalSprite = _rectOn;
        _ext.NodeIcon.RectangleDisableSprite = _rectOff;
        _ext.Style = SliderStyle.RectangleNode;
        // Changing between the two node styles keeps the same style object.
        Assert.Same(style, _ext.CurrentStyle);
        Assert.Equal(SliderStyle.RectangleNode, _ext.Style);
        Assert.Equal(new[] { _rectOn, _rectOn, _rectOff, _rectOff, _rectOff }, Nodes.Select(n => n.sprite));
        Assert.All(Nodes, n => Assert.Equal(new Vector2(20, 6), n.rectTransform.sizeDelta));

        style.NodeSegment = 2;
        // Two segments: a node every 150 and labels every 100.
        Assert.Equal(new float[] { 0, 150, 300 }, Nodes.Select(n => n.rectTransform.anchoredPosition.x));
        Assert.Equal(new[] { "0", "100", "200" }, NodeLabels.Select(t => t.text));
        style.NodeSegment = 0;
        // A segment count of 0 does not take; the three nodes from the previous setting stay.
        Assert.Equal(3, Nodes.Length);
        style.NodeSegment = 4;

        _ext.Style = SliderStyle.Normal;
        Assert.Equal(SliderStyle.Normal, _ext.Style);
        // The Normal style hides the whole Node object.
        Assert.False(_root.transform.Find("Node").gameObject.activeSelf);

        // Loaded again over the nodes it left, the node style labels them for the new range.
        _slider.maxValue = 100;
        Engine.RunFrames(1);
        _ext.Style = SliderStyle.CircleNode;
        Assert.Equal(new[] { "0", "25", "50", "75", "100" }, NodeLabels.Select(t => t.text));
    }

    [Fact]
    public void NodesFollowTheSizeTemplateTextAndIconUntilUnloaded()
    {
        _ext.Style = SliderStyle.CircleNode;
        var background = _root.transform.Find("Background");
        ((RectTransform)_root.transform).sizeDelta = new Vector2(400, 20);
        // The nodes follow the new width: 400 / 4 = 100 apart.
        Assert.Equal(new float[] { 0, 100, 200, 300, 400 }, Nodes.Select(n => n.rectTransform.anchoredPosition.x));

        _ext.TemplateText.FontSize = 20;
        _ext.TemplateText.TextOffset = new Vector2(0, 30);
        _ext.TemplateText.TextColor = Color.red;
        // TemplateText settings reach every existing label.
        Assert.All(NodeLabels, t => Assert.Equal((20, new Vector2(0, 30), Color.red),
            (t.fontSize, t.rectTransform.anchoredPosition, t.color)));
        // A new NodeIcon applies on assignment, and later edits to it still reach the nodes: node
        // 4, at 200, is above the value, so it takes the disable sprite.
        _ext.NodeIcon = new SliderNodeIcon { CircleNormalSprite = _on };
        Assert.Equal(_on, Nodes[0].sprite);
        _ext.NodeIcon.CircleDisableSprite = _off;
        Assert.Equal(_off, Nodes[4].sprite);

        _ext.Style = SliderStyle.Normal;
        // Leaving the node style removes the size listener, so a later resize leaves the last node
        // at 400.
        Assert.Null(background.GetComponent<RectTransformRectSizeListener>());
        ((RectTransform)_root.transform).sizeDelta = new Vector2(200, 20);
        Assert.Equal(400, Nodes[4].rectTransform.anchoredPosition.x);
    }

    [Fact]
    public void AddOnsShowTheValuesAndTheBoxSetsTheClampedValue()
    {
        // Every add-on starts hidden.
        Assert.All(new[] { "Node", "Extremum", "InputField", "Label", "Handle Slide Area/Handle/Popover" },
            path => Assert.False(_root.transform.Find(path).gameObject.activeSelf));
        _ext.ShowEnum = ShowEnum.ShowExtremum;
        _ext.SetConfigure<WithLabel>(true);
        _ext.SetConfigure<WithPopover>(true);
        _ext.SetConfigure<WithInputField>(true);
        var box = _root.transform.Find("InputField").GetComponent<InputField>();
        // The label shows the percentage through the range, 50 / 200 = 25%; popover and box show
        // the value.
        Assert.Equal(new[] { "0", "200", "25%", "50", "50" }, new[] { Text("Extremum/Min"), Text("Extremum/Max"),
            Text("Label"), Text("Handle Slide Area/Handle/Popover/Text"), box.text });

        // An entry of 500 is clamped to the maximum, 200, and every add-on follows.
        box.onEndEdit.Invoke("500");
        Assert.Equal(200, _ext.Value);
        Assert.Equal(new[] { "100%", "200", "200" }, new[] { Text("Label"), Text("Handle Slide Area/Handle/Popover/Text"), box.text });
        box.text = string.Empty;
        // An empty entry leaves the value and writes it back into the box.
        box.onEndEdit.Invoke(string.Empty);
        Assert.Equal("200", box.text);

        // The box is written with "." and read back the same way on a comma-decimal machine.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { box.onEndEdit.Invoke("7.5"); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(7.5f, _ext.Value);
        // 7.5 / 200 is 3.75%, shown as 3%, so the label drops the fraction.
        Assert.Equal(new[] { "3%", "7.5" }, new[] { Text("Label"), Text("Handle Slide Area/Handle/Popover/Text") });

        // Turned off, an add-on hides and no longer follows or sets the slider.
        _ext.SetConfigure<WithInputField>(false);
        _ext.ShowEnum = ShowEnum.Hide;
        // The switched-off box no longer sets the value, and the hidden extremum keeps the old
        // maximum.
        box.onEndEdit.Invoke("10");
        _slider.maxValue = 100;
        Engine.RunFrames(1);
        Assert.Equal(7.5f, _ext.Value);
        Assert.False(box.gameObject.activeSelf);
        Assert.False(_root.transform.Find("Extremum").gameObject.activeSelf);
        Assert.Equal("200", Text("Extremum/Max"));
    }

    [Fact]
    public void SliderChangesReachTheStyleAndEveryAddOn()
    {
        _ext.Style = SliderStyle.CircleNode;
        ((NodeSliderStyle)_ext.CurrentStyle).NodeNormalColor = Color.red;
        _ext.ShowEnum = ShowEnum.ShowAll;
        _ext.SetConfigure<WithLabel>(true);
        _ext.SetConfigure<WithPopover>(true);
        _ext.SetConfigure<WithInputField>(true);
        var box = _root.transform.Find("InputField").GetComponent<InputField>();

        _slider.maxValue = 100;
        _slider.minValue = 20;
        _slider.wholeNumbers = true;
        _slider.direction = Slider.Direction.BottomToTop;
        Engine.RunFrames(1);
        Assert.Equal(SliderDirection.Vertical, _ext.Direction);
        // With min 20 and max 100: (50 - 20) / 80 = 37.5%, shown as 37%; the nodes step the
        // 80-wide range by 20.
        Assert.Equal(new[] { "20", "100", "37%", "50" }, new[] { Text("Extremum/Min"), Text("Extremum/Max"), Text("Label"),
            Text("Handle Slide Area/Handle/Popover/Text") });
        Assert.Equal(new[] { "20", "40", "60", "80", "100" }, NodeLabels.Select(t => t.text));
        // Whole numbers switch the box to integer content.
        Assert.Equal(InputField.ContentType.IntegerNumber, box.contentType);
        var min = (RectTransform)_root.transform.Find("Extremum/Min");
        // The vertical direction turns the extremum and node labels by 270 degrees and moves Min
        // to (0, -40).
        Assert.Equal((270f, new Vector2(0, -40)), (min.localRotation.eulerAngles.z, min.anchoredPosition));
        Assert.All(NodeLabels, t => Assert.Equal(270f, t.rectTransform.localRotation.eulerAngles.z, 3));

        _slider.value = 90;
        // (90 - 20) / 80 = 87.5% shows as 87%; the nodes at 20, 40, 60 and 80 are at or below 90,
        // so four are red.
        Assert.Equal(new[] { "87%", "90", "90" }, new[] { Text("Label"), Text("Handle Slide Area/Handle/Popover/Text"), box.text });
        Assert.Equal(new[] { true, true, true, true, false }, Nodes.Select(n => n.color == Color.red));
    }

    [Fact]
    public void TransitionStateSwapsThePartSpritesAndDisablesTheNodes()
    {
        var swap = _root.transform.Find("Background").GetComponent<ImageSpriteSwap>();
        swap.Normal = _on;
        swap.HighLight = _rectOn;
        swap.Disabled = _off;
        _ext.Style = SliderStyle.CircleNode;
        var style = (NodeSliderStyle)_ext.CurrentStyle;
        style.NodeNormalColor = Color.red;
        style.NodeDisableColor = Color.black;
        _ext.NodeIcon.CircleNormalSprite = _on;
        _ext.NodeIcon.CircleDisableSprite = _off;

        Pointer.Enter(_root);
        // The Background swap follows pointer entry and exit.
        Assert.Equal(_rectOn, swap.GetComponent<Image>().sprite);
        Pointer.Exit(_root);
        Assert.Equal(_on, swap.GetComponent<Image>().sprite);

        _slider.interactable = false;
        Engine.RunFrames(1);
        // Once the slider is not interactable and a frame runs, the swap shows Disabled and every
        // node takes the disable colour and sprite whatever the value; entering no longer
        // highlights.
        Assert.Equal(_off, swap.GetComponent<Image>().sprite);
        Assert.All(Nodes, n => Assert.Equal((Color.black, _off), (n.color, n.sprite)));
        Pointer.Enter(_root);
        Assert.Equal(_off, swap.GetComponent<Image>().sprite);
    }

    [Fact]
    public void LocalSkinSuiteDressesThePartsTheBoxAndTheNodes()
    {
        _ext.Style = SliderStyle.CircleNode;
        new SliderLocalSkinSuite().Apply(_root);
        var d = new SliderSkinDefine();
        // Builds the default loader path for a Slider_@1x asset name.
        Func<string, Sprite> sk = name => Resources.Load<Sprite>("GUIExtendLibrary/Skin/Default/Slider_@1x/" + name);
        Func<string, Image> image = path => _root.transform.Find(path).GetComponent<Image>();
        var handle = image("Handle Slide Area/Handle").GetComponent<ImageSpriteSwap>();
        Assert.Equal(new[] { sk(d.BackgroundNormal), sk(d.FillNormal), sk(d.HandleNormal), sk(d.HandlePressed), sk(d.HandleDisabled) },
            new[] { image("Background").sprite, image("Fill Area/Fill").sprite, image("Handle Slide Area/Handle").sprite,
                handle.Pressed, handle.Disabled });
        // The input-field child gets the InputField skin's normal sprite, not a slider asset.
        Assert.Same(Resources.Load<Sprite>("GUIExtendLibrary/Skin/Default/InputField_@1x/" + new InputFieldSkinDefine().Normal),
            image("InputField").sprite);
        // Nodes at 0 and 50 are at or below the value and the third is above, so it takes the
        // circle disable sprite.
        Assert.Equal(new[] { sk(d.NodeStyleCircleNormal), sk(d.NodeStyleCircleNormal), sk(d.NodeStyleCircleDisable) },
            Nodes.Take(3).Select(n => n.sprite));
        // The two names must load different sprites for the check above to tell them apart.
        Assert.NotSame(sk(d.NodeStyleCircleNormal), sk(d.NodeStyleCircleDisable));
        // The rectangle disable sprite is loaded into NodeIcon even while the circle style is on.
        Assert.Same(sk(d.NodeStyleRectangleDisable), _ext.NodeIcon.RectangleDisableSprite);
    }
}
