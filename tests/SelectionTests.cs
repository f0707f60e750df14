using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class SelectionTests
    {
        public SelectionTests()
        {
            Engine.Reset();
        }

        private static Toggle Option(string label, SingleSelect.GroupID group)
        {
            var go = new GameObject(label);
            var toggle = go.AddComponent<Toggle>();
            UICreator.CreateUIObject("Background", UICreator.CreateUIObject("BackgroundArea", go)).AddComponent<Image>();
            UICreator.CreateUIObject("Label", UICreator.CreateUIObject("LabelArea", go)).AddComponent<Text>().text = label;
            go.AddComponent<SingleSelect>().groupID = group;
            return toggle;
        }

        [Fact]
        public void SingleSelectKeepsOneOptionOnInItsGroup()
        {
            const SingleSelect.GroupID group = SingleSelect.GroupID.Group91;
            var a = Option("a", group);
            var b = Option("b", group);
            var c = Option("c", group);
            a.isOn = true;
            c.isOn = true;
            Engine.RunFrames(1);
            // Registering a second option that is on switches it off.
            Assert.True(a.isOn);
            Assert.False(c.isOn);

            b.isOn = true;
            Assert.False(c.isOn);
            Assert.Equal("b", b.GetComponent<SingleSelect>().GetSelectedElementText());
            b.isOn = false;
            Assert.True(b.isOn);

            var select = a.GetComponent<SingleSelect>();
            select.HideBkOnChecked = true;
            a.isOn = true;
            Assert.False(b.isOn);
            Assert.False(a.transform.Find("BackgroundArea/Background").GetComponent<Image>().enabled);
            Assert.Equal("a", c.GetComponent<SingleSelect>().GetSelectedElementText());

            select.GroupAllowAllOff = true;
            Assert.True(c.GetComponent<SingleSelect>().GroupAllowAllOff);
            a.isOn = false;
            Assert.False(a.isOn);
            Assert.Null(b.GetComponent<SingleSelect>().GetSelectedElementText());

            var alone = Option("alone", SingleSelect.GroupID.NoGroup);
            Engine.RunFrames(1);
            alone.isOn = true;
            Assert.True(alone.isOn);
            Assert.Equal("alone", alone.GetComponent<SingleSelect>().GetSelectedElementText());
        }
    }
}
