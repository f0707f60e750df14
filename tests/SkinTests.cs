/*
 * Tests the skin loading path and the local skin suites. SkinSuiteUtility.Load checks its
 * arguments and hands each request to the loader strategy set last; the default loader reads
 * sprites by identifier folder and asset name, and each suite's Apply puts the sprites named in
 * its SkinDefine onto a created control's images and sprite states. Sk builds the same path, so
 * results are compared by reference.
 */
using System;
using System.Collections.Generic;
using MeldeLor.UI;
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MeldeLor.Tests
{
    public class SkinTests : IDisposable
    {
        public SkinTests()
        {
            Engine.Reset();
            // The loader strategy is static, so each test sets the default before it starts.
            SkinSuiteUtility.SetLoaderStrategy(new LocalSkinAssetLoader());
        }

        // The loader is static: later test classes get the default one back.
        public void Dispose()
        {
            SkinSuiteUtility.SetLoaderStrategy(new LocalSkinAssetLoader());
        }

        /// <summary>
        /// Logs each request as identifier/assetName, or identifier/ for a folder load, and calls
        /// back at once with null or an empty list.
        /// </summary>
        private class FakeLoader : ISkinAssetLoader
        {
            public readonly List<string> Loads = new List<string>();

            public void Load(string identifier, string assetName, Action<Sprite> callback)
            {
                Loads.Add(identifier + "/" + assetName);
                callback(null);
            }

            public void Load(string identifier, Action<List<Sprite>> callback)
            {
                Loads.Add(identifier + "/");
                callback(new List<Sprite>());
            }
        }

        // The sprite the default loader gives for this identifier and asset name.
        private static Sprite Sk(string id, string name)
        {
            return Resources.Load<Sprite>("GUIExtendLibrary/Skin/Default/" + id + "/" + name);
        }

        private static Sprite Img(GameObject go, string path = null)
        {
            // With no path this reads the object's own Image, otherwise the Image of the child at
            // that path.
            return (path == null ? go.transform : go.transform.Find(path)).GetComponent<Image>().sprite;
        }

        // Normal on the Image; highlighted, pressed and disabled in the Selectable's spriteState.
        private static void AssertDressed(GameObject go, string id, string normal, string h, string p, string d)
        {
            var s = go.GetComponent<Selectable>();
            // A null normal skips the Image check, for controls whose normal sprite sits on a
            // child.
            if (normal != null) Assert.Same(Sk(id, normal), Img(go));
            Assert.Equal(Selectable.Transition.SpriteSwap, s.transition);
            Assert.Same(Sk(id, h), s.spriteState.highlightedSprite);
            Assert.Same(Sk(id, p), s.spriteState.pressedSprite);
            Assert.Same(Sk(id, d), s.spriteState.disabledSprite);
        }

        [Fact]
        public void LoadingChecksItsArgumentsAndGoesThroughTheLoaderSet()
        {
            Action<Sprite> one = sp => { };
            // An empty identifier throws ArgumentNullException as well, not only a null one.
            Assert.Throws<ArgumentNullException>(() => SkinSuiteUtility.Load("", "a", one));
            Assert.Throws<ArgumentNullException>(() => SkinSuiteUtility.Load("Image_@1x", null, one));
            Assert.Throws<ArgumentNullException>(() => SkinSuiteUtility.Load(null, list => { }));
            Assert.Throws<ArgumentNullException>(() => SkinSuiteUtility.SetLoaderStrategy(null));

            Sprite got = null;
            SkinSuiteUtility.Load("Image_@1x", "a", sp => got = sp);
            // The callbacks run before Load returns, so the result can be checked straight after
            // the call.
            Assert.Equal("a", got.name);
            Assert.Same(Sk("Image_@1x", "a"), got);
            var mine = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            // A sprite registered under the default loader's path is what Load hands back, and the
            // folder load lists it beside the others.
            Assets.RegisterSprite("GUIExtendLibrary/Skin/Default/Image_@1x/b", mine);
            SkinSuiteUtility.Load("Image_@1x", "b", sp => got = sp);
            Assert.Same(mine, got);
            List<Sprite> all = null;
            SkinSuiteUtility.Load("Image_@1x", list => all = list);
            Assert.Contains(mine, all);
            Assert.Contains(Sk("Image_@1x", "a"), all);

            var fake = new FakeLoader();
            // From here both Load forms go to the fake, which logs them in call order.
            SkinSuiteUtility.SetLoaderStrategy(fake);
            SkinSuiteUtility.Load("Image_@1x", "a", sp => got = sp);
            SkinSuiteUtility.Load("Button_@1x", list => all = list);
            Assert.Null(got);
            // Null and an empty list are the fake's answers, so these show its results replaced
            // the default ones.
            Assert.Empty(all);
            Assert.Equal(new[] { "Image_@1x/a", "Button_@1x/" }, fake.Loads);
        }

        [Fact]
        public void ImageAndScrollViewGetTheirAssetAndAnEmptyNameKeepsTheSprite()
        {
            var image = new ImageCreator().Create();
            new ImageLocalSkinSuite().Apply(image);
            var sprite = Sk("Image_@1x", new ImageSkinDefine().AssetName);
            Assert.Same(sprite, Img(image));
            Assert.Same(sprite, image.GetComponent<ImageExtend>().SourceImage);
            // An empty AssetName leaves the image's existing sprite in place.
            new ImageLocalSkinSuite { ImageSkinDefine = { AssetName = "" } }.Apply(image);
            Assert.Same(sprite, Img(image));

            var scroll = new ScrollviewCreator().Create();
            // DefaultIdentifier picks the folder the suite reads from.
            new ScrollviewLocalSkinSuite { DefaultIdentifier = "Tree_@1x", ScrollviewSkinDefine = { Background = "bg" } }
                .Apply(scroll);
            Assert.Same(Sk("Tree_@1x", "bg"), Img(scroll));
        }

        [Fact]
        public void ButtonsAndInputFieldGetTheirStateSpritesAndEmptyStatesAreSkipped()
        {
            var b = new ButtonSkinDefine();
            var button = new ButtonCreator().Create();
            new ButtonLocalSkinSuite().Apply(button);
            AssertDressed(button, "Button_@1x", b.Normal, b.Highlight, b.Pressed, b.Disable);
            var simple = new SimpleButtonCreator().Create();
            // The same ButtonSkinDefine names, read from the Mine folder.
            new SimpleButtonLocalSkinSuite { DefaultIdentifier = "Mine" }.Apply(simple);
            AssertDressed(simple, "Mine", b.Normal, b.Highlight, b.Pressed, b.Disable);

            // Highlight empty and Pressed null keep their earlier sprites, as does the normal one;
            // Disable alone is replaced, by x.
            new SelectableLocalSkinSuite { DefaultIdentifier = "Mine", Highlight = "", Pressed = null, Disable = "x" }
                .Apply(simple);
            AssertDressed(simple, "Mine", b.Normal, b.Highlight, b.Pressed, "x");

            var f = new InputFieldSkinDefine();
            var field = new UguiInputFieldCreator().Create();
            new InputFieldLocalSkins().Apply(field);
            AssertDressed(field, "InputField_@1x", f.Normal, f.Highlight, f.Pressed, f.Disable);
        }

        [Fact]
        public void CheckboxSwitchAndNullStatusPartsGetTheirSprites()
        {
            var c = new CheckboxSkinDefine();
            var checkbox = new CheckboxCreator().Create();
            new CheckboxLocalSkinSuite().Apply(checkbox);
            // The root Selectable takes the state sprites; the normal, selected and
            // selected-disabled sprites go to the Background, Checkmark and CheckmarkGary images.
            AssertDressed(checkbox, "Checkbox_@1x", null, c.Highlight, c.Pressed, c.Disable);
            Assert.Same(Sk("Checkbox_@1x", c.Normal), Img(checkbox, "Background"));
            Assert.Same(Sk("Checkbox_@1x", c.Selected), Img(checkbox, "Background/Checkmark"));
            Assert.Same(Sk("Checkbox_@1x", c.SelectedDisable), Img(checkbox, "Background/CheckmarkGary"));

            var sw = new SwitchCreator().Create();
            new SwichLocalSkinSuite().Apply(sw);
            Assert.Same(Sk("Switch_@1x", SwitchSkinDefine.UnSelected), Img(sw, "Background"));
            Assert.Same(Sk("Switch_@1x", SwitchSkinDefine.Selected), Img(sw, "Background/Checkmark"));
            // Pins the unselected name to a literal asset name.
            Assert.Same(Sk("Switch_@1x", "开关_面板_normal"), Img(sw, "Background"));

            var empty = new NullStatusCreator().Create();
            new NullStatusLocalSkinSuite().Apply(empty);
            // The null-status control's Icon child gets the Icon name from Null_@1x.
            Assert.Same(Sk("Null_@1x", new NullStatusSkinDefine().Icon), Img(empty, "Icon"));
        }

        [Fact]
        public void SelectListGetsItsIconsBackgroundAndTemplateStates()
        {
            var d = new SelectListSkinSuiteDefine();
            var list = new SelectListCreator().Create();
            new SelectListLocalSkinSuite().Apply(list);
            var icons = list.GetComponent<SelectList>().SelectIcon;
            // The icon pair gets the radio and checkbox sprites, and the template's checkmark
            // starts with the first.
            Assert.Same(Sk("Select_@1x", d.RadioSelect), icons.SpriteOne);
            Assert.Same(Sk("Select_@1x", d.CheckboxSelect), icons.SpriteTwo);
            Assert.Same(Sk("Select_@1x", d.Background), Img(list, "Background"));
            Assert.Same(icons.SpriteOne, Img(list, "Template/Background/Checkmark"));
            var template = list.transform.Find("Template").GetComponent<Selectable>();
            // The template's pressed state uses the Highlight asset, and no disabled sprite is
            // set.
            Assert.Same(Sk("Select_@1x", d.Highlight), template.spriteState.pressedSprite);
            Assert.Null(template.spriteState.disabledSprite);
        }

        [Fact]
        public void NumberInputGetsTheSkinOfItsStyleUnderTheSuitesOwnSettings()
        {
            var n = new NumberInputSkinDefine();
            var input = new NumberInputCreator().Create().GetComponent<NumberInput>();
            new NumberInputLocalSkinSuite().Apply(input.gameObject);
            const string id = "Inputnumber_@1x";
            // In the default style the plus, minus and input parts read the Add, Dec and Input
            // names.
            AssertDressed(input.PlusGo, id, n.AddNormal, n.AddHighlight, n.AddPressed, n.AddDisable);
            AssertDressed(input.MinusGo, id, n.DecNormal, n.DecHighlight, n.DecPressed, n.DecDisable);
            AssertDressed(input.InputGo, id, n.InputNormal, n.InputHighlight, n.InputPressed, n.InputDisable);

            // Compact switches plus and minus to the V names while the input keeps its own; the
            // suite's folder and its edited VAddNormal both take effect.
            input.Style = Style.Compact;
            var suite = new NumberInputLocalSkinSuite { DefaultIdentifier = "Mine" };
            suite.NumberInputSkinDefine.VAddNormal = "up";
            suite.Apply(input.gameObject);
            AssertDressed(input.PlusGo, "Mine", "up", n.VAddHighlight, n.VAddPressed, n.VAddDisable);
            AssertDressed(input.MinusGo, "Mine", n.VDecNormal, n.VDecHighlight, n.VDecPressed, n.VDecDisable);
            AssertDressed(input.InputGo, "Mine", n.InputNormal, n.InputHighlight, n.InputPressed, n.InputDisable);
        }
    }
}
