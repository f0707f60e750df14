/*
 * Drives the text editor toolbar through its buttons, dropdowns, fields and public methods, and
 * checks the calls it makes on the objects handed to it and the state it shows. TextEditorFake
 * sits behind each interface the editor is given: property sets and gets go to a per-fake store,
 * and every other call is written into one list shared by all fakes, which Take drains so each
 * assertion sees only the calls since the last read. The constructor builds a fresh editor and
 * runs a frame before each test, and the Button and Checked helpers find a control's button and
 * its check mark by path below the main panel.
 */
using System;
using System.Collections.Generic;
using MeldeLor.UI;
using MeldeLor.UI.TextEditor;
using MeldeLor.UI.TextEditor.Interface;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Editor = MeldeLor.UI.TextEditor.TextEditor;

namespace MeldeLor.Tests
{
    // What a user hands the toolbar: the text being edited (its calls are logged), the state shown, a command.
    public class TextEditorFake : System.Reflection.DispatchProxy
    {
        /// <summary>
        /// Shared with the test and with the other fakes, so calls on every interface land in one
        /// ordered list.
        /// </summary>
        public List<string> Log;
        /// <summary>
        /// Property values keyed by name after the get_ or set_ prefix; each fake has its own
        /// store.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static T Make<T>(List<string> log)
        {
            // Create gives an object that implements T and derives from TextEditorFake; the cast
            // through object reaches the fake's Log field.
            var fake = System.Reflection.DispatchProxy.Create<T, TextEditorFake>();
            ((TextEditorFake)(object)fake).Log = log;
            return fake;
        }

        protected override object Invoke(System.Reflection.MethodInfo method, object[] args)
        {
            // The first four characters are cut whatever the name, so set_Font and get_Font both
            // key Font; for other methods the cut name goes unused.
            string name = method.Name.Substring(Math.Min(4, method.Name.Length));
            // A setter stores its value, so a later get of the same property returns it.
            if (method.Name.StartsWith("set_")) return _values[name] = args[0];
            if (method.Name.StartsWith("get_"))
                return _values.TryGetValue(name, out var v) ? v : method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null;
            // Other calls are logged as name and arguments, colours as "r g b a", game objects by
            // name and the rest by ToString, so SetBold(true) logs SetBold(True).
            Log.Add(method.Name + "(" + string.Join(",", Array.ConvertAll(args, a => a is Color c ? $"{c.r} {c.g} {c.b} {c.a}" : a is GameObject go ? go.name : a)) + ")");
            // String results get one fixed text that the hyperlink test reads back in the URL
            // field; any other result is null.
            return method.ReturnType == typeof(string) ? "http://old" : null;
        }
    }

    public class TextEditorTests
    {
        private readonly List<string> _log = new List<string>();
        private readonly GameObject _go;
        private readonly Editor _editor;
        /// <summary>
        /// The main panel; every path in the tests is relative to it unless _go is searched
        /// instead.
        /// </summary>
        private readonly Transform _main;

        public TextEditorTests()
        {
            Engine.Reset();
            _go = new TextEditorCreator().Create();
            _editor = _go.GetComponent<Editor>();
            // Both fakes share _log, so the log orders calls made on the rich text and on the
            // paragraph together.
            _editor.RichText = TextEditorFake.Make<IRichText>(_log);
            _editor.Paragraph = TextEditorFake.Make<IParagraph>(_log);
            _main = _editor.MainPanelTransform;
            Engine.RunFrames(1);
        }

        /// <summary>
        /// The search includes inactive children, so a button is found even while its object is
        /// hidden.
        /// </summary>
        private GameObject Button(string path) => _main.Find(path).GetComponentInChildren<Button>(true).gameObject;

        /// <summary>
        /// A control counts as checked while the Check child of its button is active.
        /// </summary>
        private bool Checked(string path) => Button(path).transform.Find("Check").gameObject.activeSelf;

        /// <summary>
        /// Copies and clears the log, so each assertion sees only the calls since the previous
        /// Take.
        /// </summary>
        private List<string> Take()
        {
            var calls = new List<string>(_log);
            _log.Clear();
            return calls;
        }

        [Fact]
        public void CharacterControlsMakeTheirCalls()
        {
            // Each toggle starts off, so one click sends true; the second Bold click sends false
            // and hides its check while Italic stays checked.
            foreach (var path in new[] { "Top/Group/Bold", "Top/Group/Italic", "Top/Group/Underline", "Top/Group/Strike", "Buttom/SupMark", "Buttom/SubMark" })
                Pointer.Click(Button(path));
            Pointer.Click(Button("Top/Group/Bold"));
            Assert.Equal(new[] { "SetBold(True)", "SetItalic(True)", "SetUnderline(True)", "SetStrike(True)", "SetSupMark(True)", "SetSubMark(True)", "SetBold(False)" }, Take());
            Assert.False(Checked("Top/Group/Bold"));
            Assert.True(Checked("Top/Group/Italic"));

            // Arial is added twice, yet after one RemoveFont("Arial") a single option is left.
            _editor.AddFont("Arial");
            _editor.AddFont("SimSun");
            _editor.AddFont("Arial");
            var font = _main.Find("Top/Font").GetComponent<Dropdown>();
            // Picking index 1 selects SimSun and sends the only font call; removing Arial
            // afterwards keeps SimSun as the caption.
            font.value = 1;
            _editor.RemoveFont("Arial");
            Assert.Equal("SimSun", font.captionText.text);
            Assert.Single(font.options);

            // Font size: a picked option, a typed size (also picked in the list), then text that is no number.
            var size = _main.Find("Top/FontSize/DropdownInputNumberField");
            var sizeList = size.Find("Dropdown").GetComponent<DropdownInputField>();
            var sizeField = size.Find("InputField").GetComponent<XInputField>();
            Assert.Equal("14", sizeField.text);
            // Index 6 of the size list sends 20; typing 30 sends 30 and moves the list to index 9;
            // text that is no number sends nothing and the field returns to 30.
            sizeList.value = 6;
            sizeField.onEndEdit.Invoke("30");
            sizeField.text = "x";
            sizeField.onEndEdit.Invoke("x");
            Assert.Equal(("30", 9), (sizeField.text, sizeList.value));
            // Index 2 of the character spacing list sends 8.
            _main.Find("Buttom/Charspacing").GetComponent<Dropdown>().value = 2;
            Assert.Equal(new[] { "SetFont(SimSun)", "SetFontSize(20)", "SetFontSize(30)", "SetCharSpacing(8)" }, Take());

            // The picker samples the screen under the mouse until a press; the setter applies the colour.
            Engine.ScreenPixels = (x, y) => Color.red;
            Pointer.Click(_main.Find("Top/TextColor/TextColorPicker").gameObject);
            Engine.RunFrames(1);
            // The press fixes red, so the blue drawn in the next frame does not reach the setter.
            Engine.PressMouse(0);
            Engine.RunFrames(1);
            Engine.ScreenPixels = (x, y) => Color.blue;
            Engine.RunFrames(1);
            Pointer.Click(Button("Top/TextColor/TextColorSetter"));
            // No background colour has been picked, so its setter clears the background rather
            // than setting one.
            Pointer.Click(Button("Top/TextBgColor/TextBackgroundColorSetter"));
            Assert.Equal(new[] { "SetFontColor(1 0 0 1)", "UnBackgroundColor()" }, Take());

            var panel = _main.Find("HyperlinkPanel").gameObject;
            var url = panel.transform.Find("InputField").GetComponent<InputField>();
            // Opening the panel asks the text for its current link and shows the answer in the
            // field.
            Pointer.Click(Button("Buttom/Hyperlink"));
            Assert.True(panel.activeSelf);
            Assert.Equal("http://old", url.text);
            // Ending the edit sends the link, marks the button checked and closes the panel; later
            // the remove button sends UnHyperlink, unchecks it and closes the panel again.
            url.onEndEdit.Invoke("http://a");
            Assert.True(Checked("Buttom/Hyperlink"));
            Assert.False(panel.activeSelf);
            Pointer.Click(Button("Buttom/Hyperlink"));
            Pointer.Click(panel.transform.Find("RemoveButton").gameObject);
            Assert.False(Checked("Buttom/Hyperlink"));
            Assert.False(panel.activeSelf);
            Assert.Equal(new[] { "GetHyperlink()", "SetHyperlink(http://a)", "GetHyperlink()", "UnHyperlink()" }, Take());
        }

        [Fact]
        public void ParagraphControlsMakeTheirCalls()
        {
            // The two alignment groups combine into one anchor: Center with the upper row in
            // effect sends UpperCenter, then Lower sends LowerCenter.
            Pointer.Click(Button("Buttom/HorizontalAlign/CenterAlign"));
            Pointer.Click(Button("Buttom/VerticalAlign/LowerAlign"));
            // Justify sends SetJustify() with no anchor and takes the check from Center, while
            // Lower stays checked.
            Pointer.Click(Button("Buttom/HorizontalAlign/JustifyAlign"));
            Assert.True(Checked("Buttom/HorizontalAlign/JustifyAlign") && Checked("Buttom/VerticalAlign/LowerAlign"));
            Assert.False(Checked("Buttom/HorizontalAlign/CenterAlign") || Checked("Buttom/VerticalAlign/UpperAlign"));

            var list = _main.Find("Top/TextDirection/List").gameObject;
            // Clicking the direction control opens its list; picking Vertical closes it, marks it
            // checked and sends 1.
            Pointer.Click(_main.Find("Top/TextDirection").gameObject);
            Assert.True(list.activeSelf);
            Pointer.Click(list.transform.Find("Vertical").gameObject);
            Assert.False(list.activeSelf);
            Assert.True(list.transform.Find("Vertical/Check").gameObject.activeSelf);
            // Index 3 of the row spacing list sends 12.
            _main.Find("Buttom/Rowspacing").GetComponent<Dropdown>().value = 3;
            Assert.Equal(new[] { "SetTextAnchor(UpperCenter)", "SetTextAnchor(LowerCenter)", "SetJustify()", "SetTextDirction(1)", "SetRowspacing(12)" }, Take());
        }

        [Fact]
        public void UpdateUiShowsTheGivenStateWithoutSendingIt()
        {
            _editor.AddFont("Arial");
            _editor.AddFont("SimSun");
            // The info fakes share _log, but the editor only reads their properties, which are
            // never logged; so the empty Take further down shows nothing was sent.
            var info = TextEditorFake.Make<IRichTextInfo>(_log);
            info.Font = "SimSun";
            info.FontSize = 22;
            info.IsBold = true;
            info.TextBackgroundColor = Color.green;
            info.CharSpacing = 4;
            info.IsHyperlink = true;
            _editor.UpdateRichTextUi(info);
            Assert.Equal("SimSun", _main.Find("Top/Font/Label").GetComponent<Text>().text);
            Assert.Equal("22", _main.Find("Top/FontSize/DropdownInputNumberField/InputField/Text").GetComponent<Text>().text);
            Assert.Equal("4", _main.Find("Buttom/Charspacing/Label").GetComponent<Text>().text);
            Assert.True(Checked("Top/Group/Bold") && Checked("Buttom/Hyperlink"));
            Assert.False(Checked("Top/Group/Italic"));
            // TextColor was never set, so the fake returns the default Color, all zeros, which
            // equals Color.clear.
            Assert.Equal(Color.clear, Button("Top/TextColor/TextColorSetter").transform.Find("Color").GetComponent<Image>().color);

            var paragraph = TextEditorFake.Make<IParagraphInfo>(_log);
            paragraph.Alignment = TextAnchor.MiddleRight;
            paragraph.TextDirection = "Vertical";
            paragraph.LineSpacing = 16;
            // MiddleRight checks Right in the horizontal group and Middle in the vertical one.
            _editor.UpdateParagraphUi(paragraph);
            Assert.True(Checked("Buttom/HorizontalAlign/RightAlign") && Checked("Buttom/VerticalAlign/MiddleAlign"));
            Assert.True(_main.Find("Top/TextDirection/List/Vertical/Check").gameObject.activeSelf);
            Assert.Equal("16", _main.Find("Buttom/Rowspacing/Label").GetComponent<Text>().text);
            // With IsJustify set, Justify is checked instead of Right although Alignment is still
            // MiddleRight.
            paragraph.IsJustify = true;
            _editor.UpdateParagraphUi(paragraph);
            Assert.False(Checked("Buttom/HorizontalAlign/RightAlign"));
            Assert.True(Checked("Buttom/HorizontalAlign/JustifyAlign"));

            Assert.Empty(Take());
            // The background setter now sends the green that was only shown, as 0 1 0 1.
            Pointer.Click(Button("Top/TextBgColor/TextBackgroundColorSetter"));
            Assert.Equal(new[] { "SetBackgroundColor(0 1 0 1)" }, Take());
        }

        [Fact]
        public void ItemsScaleLockExtendAndClose()
        {
            // Disabled items are hidden by deactivating their objects.
            _editor.SetItemEnable(Editor.ActionEnum.Bold, false);
            _editor.SetItemEnable(Editor.ActionEnum.TextDirection, false);
            Assert.False(_main.Find("Top/Group/Bold").gameObject.activeSelf || _main.Find("Top/TextDirection").gameObject.activeSelf);
            // SetItemSize writes the width into the item's LayoutElement.
            _editor.SetItemSize(Editor.ActionEnum.Hyperlink, new Vector2(30, 20));
            Assert.Equal(30, _main.Find("Buttom/Hyperlink").GetComponent<LayoutElement>().preferredWidth);
            // At Scale 2 the font dropdown is 180 by 36 and its label's font size is 21.
            _editor.Scale = 2;
            Assert.Equal((180f, 36f, 21), (_main.Find("Top/Font").GetComponent<LayoutElement>().preferredWidth,
                _main.Find("Top/Font").GetComponent<LayoutElement>().preferredHeight, _main.Find("Top/Font/Label").GetComponent<Text>().fontSize));

            var transtion = Button("Top/Group/Italic").GetComponent<ImageTranstion>();
            transtion.Disabled = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            // Turning interaction off shows the Block object, makes every Selectable
            // non-interactable and shows the transition's Disabled sprite; the click meanwhile
            // sends nothing.
            _editor.Interactable = false;
            Assert.True(_go.transform.Find("Block").gameObject.activeSelf);
            Assert.All(_go.GetComponentsInChildren<Selectable>(), s => Assert.False(s.interactable));
            Assert.Same(transtion.Disabled, transtion.Target.sprite);
            Pointer.Click(Button("Top/Group/Italic"));
            _editor.Interactable = true;
            Assert.False(_go.transform.Find("Block").gameObject.activeSelf);
            // Turned back on, the target's sprite is null again.
            Assert.Null(transtion.Target.sprite);
            Assert.Empty(Take());

            var prefab = new GameObject("Side", typeof(RectTransform));
            ((RectTransform)prefab.transform).sizeDelta = new Vector2(80, 50);
            // The command on L logs Execute with the new instance, and it appears once although
            // the items are refreshed twice.
            _editor.AddExtendItem(new TextEditorExtendItem("L", prefab, Placement.Left) { OnInstantiated = TextEditorFake.Make<ICommand>(_log) });
            _editor.AddExtendItem(new TextEditorExtendItem("R", prefab, Placement.Right));
            // A second item keyed L, with no prefab, adds no child: the panel keeps three.
            _editor.AddExtendItem(new TextEditorExtendItem("L", null, Placement.Right));
            // Refreshing twice adds no copies: the order stays left clone, MainPanel, right clone.
            _editor.RefreshExtendItem();
            _editor.RefreshExtendItem();
            var panel = _go.transform.Find("EditorPanel");
            Assert.Equal(new[] { "Side(Clone)", "MainPanel", "Side(Clone)" }, Array.ConvertAll(new[] { 0, 1, 2 }, i => panel.GetChild(i).name));
            Assert.Equal(3, panel.childCount);
            // The clone's LayoutElement width of 80 comes from the prefab's sizeDelta.
            Assert.Equal(80, panel.GetChild(0).GetComponent<LayoutElement>().preferredWidth);
            Assert.Equal(new[] { "Execute(Side(Clone))" }, Take());
            _editor.RemoveExtendItem("L");
            Engine.RunFrames(1);
            Assert.Equal(new[] { "MainPanel", "Side(Clone)" }, Array.ConvertAll(new[] { 0, 1 }, i => panel.GetChild(i).name));

            // The close button deactivates the editor's root object.
            Pointer.Click(_editor.CloseButtton.gameObject);
            Assert.False(_go.activeSelf);
        }

        [Fact]
        public void LocalSkinSuiteDressesTheToolbarAndItsStatesFollowThePointer()
        {
            // Applying the local skin suite sets sprites by name across the editor; the loop
            // checks one path per kind of part, and Border has no sprite until the pointer acts on
            // it.
            new TextEditorLocalSkinSuite().Apply(_go);
            string Sprite(Transform root, string path) => root.Find(path).GetComponent<Image>().sprite?.name;
            Assert.Equal(("TextEditor_Panel_Spilt_Line", "TextEditor_Close_Normal"), (Sprite(_go.transform, "Line"), Sprite(_go.transform, "TitlePanel/CloseButton")));
            foreach (var (path, name) in new[] {
                ("Top/FontSize/DropdownInputNumberField/Dropdown", "TextEditor_FontSize_Panel_Normal"), ("Top/Font/Arrow", "TextEditor_FontSize_Arrow_Normal"),
                ("Top/Group/Bold/SelectArea", "TextEditor_Bold_Normal"), ("Top/Group/Bold/SelectArea/Check/Frame", "TextEditor_Panel_Pressed"),
                ("Top/Group/Bold/SelectArea/Check/Image", "TextEditor_Bold_Highlighted_Pressed"), ("Top/TextDirection/List/Vertical/Icon", "TextEditor_TextDir_Vertical_Normal"),
                ("Buttom/Rowspacing/Template/Viewport/Content/Item/Item Checkmark", "TextEditor_Dropdown_SelectAreaNormal_SMAL"),
                ("Buttom/Charspacing/ArrowBorder/Arrow", "TextEditor_Picker_Arrow_Normal"), ("Top/Group/Bold/Border", null) })
                Assert.Equal(name, Sprite(_main, path));
            var bold = Button("Top/Group/Bold");
            Assert.Equal("TextEditor_Bold_Highlighted_Pressed", bold.GetComponent<Button>().spriteState.highlightedSprite.name);
            // Entering sets the highlighted panel sprite on the border, and pressing switches it
            // to the pressed one.
            Pointer.Enter(bold);
            Assert.Equal("TextEditor_Panel_Highlighted", Sprite(_main, "Top/Group/Bold/Border"));
            Pointer.Down(bold);
            Assert.Equal("TextEditor_Panel_Pressed", Sprite(_main, "Top/Group/Bold/Border"));
        }
    }
}
