/*
 * Creates a toast from its creator and checks Show. Show activates even a deactivated object, sets
 * the text, anchors the toast at top centre for the Top alignment, and hides it once its time has
 * passed. A second Show restarts the time with the new text. The Fade type moves the CanvasGroup
 * alpha strictly between 0 and 1 while the effect runs.
 */
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class ToastTests
    {
        public ToastTests()
        {
            Engine.Reset();
        }

        [Fact]
        public void ShowSetsTheTextAtTheAlignmentAndHidesAfterItsTime()
        {
            var go = new ToastCreator().Create();
            var toast = go.GetComponent<Toast>();
            toast.Alignment = MeldeLor.UI.ToastInternal.Alignment.Top;
            toast.Type = MeldeLor.UI.ToastInternal.Type.Scale;
            go.SetActive(false);
            toast.Show("Saved", 1f);
            Assert.True(go.activeSelf);
            Assert.Equal("Saved", go.transform.Find("Text").GetComponent<Text>().text);
            Assert.Equal(new Vector2(0.5f, 1f), ((RectTransform)go.transform).anchorMin);
            // With a time of 1, the toast is still shown after 60 frames and hidden by frame 80.
            Engine.RunFrames(60);
            Assert.True(go.activeSelf);
            Engine.RunFrames(20);
            Assert.False(go.activeSelf);
        }

        [Fact]
        public void SecondShowShowsTheNewTextForItsWholeTime()
        {
            var go = new ToastCreator().Create();
            var toast = go.GetComponent<Toast>();
            toast.Show("Saved", 1f);
            // At frame 50 the second Show restarts the time, so at frame 100, past the first
            // show's end, "Deleted" is still shown.
            Engine.RunFrames(50);
            toast.Show("Deleted", 1f);
            Engine.RunFrames(50);
            Assert.True(go.activeSelf);
            Assert.Equal("Deleted", go.transform.Find("Text").GetComponent<Text>().text);
        }

        [Fact]
        public void FadeRaisesTheCanvasAlphaDuringTheEffect()
        {
            var go = new ToastCreator().Create();
            var toast = go.GetComponent<Toast>();
            toast.Type = MeldeLor.UI.ToastInternal.Type.Fade;
            toast.Show("Saved", 1f);
            // Five frames into the effect, the alpha has left 0 but not yet reached 1.
            Engine.RunFrames(5);
            var alpha = go.GetComponent<CanvasGroup>().alpha;
            Assert.True(alpha > 0f && alpha < 1f);
        }
    }
}
