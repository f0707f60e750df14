/*
 * Checks three state-driven visuals on created controls: a label tint that follows pointer and
 * interactable state, a sprite swap fed by UiTranstionBehaviour's transition events, and
 * ButtonExtension's style switch for the Icon and Text children. The tint and swap tests go step
 * by step, each assertion relying on the state the previous pointer event left.
 */
using System.Collections.Generic;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class SelectableStateTests
    {
        public SelectableStateTests()
        {
            Engine.Reset();
        }

        [Fact]
        public void TextSelectableColorTintsTheLabelPerPointerState()
        {
            var go = new UguiToggleCreator().Create();
            var color = go.GetComponent<TextSelectableColor>();
            var label = go.transform.Find("Label").GetComponent<Text>();
            color.TargetText = label;
            // Assigning TargetText colours the label at once, with no frame run.
            Assert.Equal(new Color(.4f, .4f, .4f), label.color);

            Pointer.Enter(go);
            Assert.Equal(color.ColorBlock.HightLightColor, label.color);
            Pointer.Down(go);
            Assert.Equal(color.ColorBlock.PressColor, label.color);
            // On release the label goes back to the normal colour, not the highlight, although the
            // pointer has not left.
            Pointer.Up(go);
            Assert.Equal(color.ColorBlock.NormalColor, label.color);
            // Editing the colour of the current state repaints the label at once; editing another
            // state's colour, as with the highlight next, does not.
            color.ColorBlock.NormalColor = Color.blue;
            Assert.Equal(Color.blue, label.color);
            color.ColorBlock.HightLightColor = Color.green;
            Assert.Equal(Color.blue, label.color);

            go.GetComponent<Toggle>().interactable = false;
            // After a frame the label has DisableColor, and pointer entry no longer changes it.
            Engine.RunFrames(1);
            Assert.Equal(color.ColorBlock.DisableColor, label.color);
            Pointer.Enter(go);
            Assert.Equal(color.ColorBlock.DisableColor, label.color);
            color.ColorBlock.DisableColor = Color.red;
            Assert.Equal(Color.red, label.color);
            // IsInteractable writes through to the Toggle and brings back the normal colour, still
            // the blue set above.
            color.IsInteractable = true;
            Assert.True(go.GetComponent<Toggle>().interactable);
            Assert.Equal(Color.blue, label.color);
        }

        [Fact]
        public void TranstionStatesDriveTheSpriteSwap()
        {
            var go = new UguiButtonCreator().Create();
            var swap = go.AddComponent<ImageSpriteSwap>();
            swap.Normal = Resources.Load<Sprite>("normal");
            swap.HighLight = Resources.Load<Sprite>("highlight");
            swap.Pressed = Resources.Load<Sprite>("pressed");
            swap.Disabled = Resources.Load<Sprite>("disabled");
            var states = new List<TranstionStaus>();
            var transtion = go.AddComponent<UiTranstionBehaviour>();
            // The handler logs each state and feeds it to the swap, so the list shows every event,
            // repeats included.
            transtion.OnTranstionStausChanged += s =>
            {
                states.Add(s);
                swap.TranstionStaus = s;
            };
            var image = go.GetComponent<Image>();

            Pointer.Enter(go);
            Assert.Same(swap.HighLight, image.sprite);
            // A right-button press raises HightLight again but does not press; the left press that
            // follows reaches Pressed.
            Pointer.Down(go, null, PointerEventData.InputButton.Right);
            Pointer.Down(go);
            Assert.Same(swap.Pressed, image.sprite);
            Pointer.Up(go);
            Pointer.Exit(go);
            // The press selected the button: it stays highlighted until the selection moves.
            Assert.Same(swap.HighLight, image.sprite);
            Pointer.Select(null);
            Assert.Same(swap.Normal, image.sprite);
            Pointer.Select(go);
            go.GetComponent<Button>().interactable = false;
            Pointer.Enter(go);
            Assert.Same(swap.Disabled, image.sprite);
            // One entry per step above, in order: enter, right press, left press, release, exit,
            // deselect, select, then the disabled entry.
            Assert.Equal(new[]
            {
                TranstionStaus.HightLight, TranstionStaus.HightLight, TranstionStaus.Pressed, TranstionStaus.HightLight,
                TranstionStaus.HightLight, TranstionStaus.Normal, TranstionStaus.HightLight, TranstionStaus.Disabled
            }, states);
            // Only four sprites were given to the swap; Selected leaves the image with none.
            swap.TranstionStaus = TranstionStaus.Selected;
            Assert.Null(image.sprite);
        }

        [Fact]
        public void ButtonStyleShowsIconAndText()
        {
            var go = new ButtonCreator().Create();
            var extension = go.AddComponent<ButtonExtension>();
            var icon = go.transform.Find("Icon").gameObject;
            var text = go.transform.Find("Text").gameObject;
            extension.ButtonStyle = ButtonStyle.IconOnly;
            Assert.True(icon.activeSelf);
            Assert.False(text.activeSelf);
            extension.ButtonStyle = ButtonStyle.None;
            Assert.False(icon.activeSelf || text.activeSelf);
            extension.ButtonStyle = ButtonStyle.IconAndText;
            Assert.True(icon.activeSelf && text.activeSelf);

            // On a button from UguiButtonCreator, None still switches its Text child off.
            var plain = new UguiButtonCreator().Create().AddComponent<ButtonExtension>();
            plain.ButtonStyle = ButtonStyle.None;
            Assert.False(plain.transform.Find("Text").gameObject.activeSelf);
        }
    }
}
