/*
 * Skins option toggles and wraps one toggle item so its look can be changed through properties.
 * OptionLocalSkinSuite applies images to a Toggle's background and checkmark, then hands the state
 * sprites to a selectable suite for the same object. TwoSprite holds two sprites and raises one
 * keyed event whenever either is set. SelectItem takes a toggle's components once in its
 * constructor, and each of its setters writes to those components before invoking the matching
 * callback. The constructor must finish before any property is used, and Dispose only drops the
 * callbacks.
 */
namespace MeldeLor.UI
{
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using MeldeLor.UI.Skin.Core;

    public class OptionLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Tabs_@1x";

        public void Apply( GameObject target )
        {
            // The target must carry a Toggle whose targetGraphic and graphic are both assigned,
            // because the calls below go through them with no null check.
            Toggle toggle = target.GetComponent<Toggle>();
            ImageSkinDefine image = new ImageSkinDefine();
            // One ImageSkinDefine object is shared by this suite, and its AssetName is switched
            // between the two Apply calls. The same suite therefore applies the Normal asset to
            // the background and then the Selected asset to the checkmark, so the order of these
            // steps matters.
            ImageLocalSkinSuite imageLocal = new ImageLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier,
                ImageSkinDefine = image
            };
            image.AssetName = this.OptionSkinDefine.Normal;
            imageLocal.Apply( toggle.targetGraphic.gameObject );
            image.AssetName = this.OptionSkinDefine.Selected;
            imageLocal.Apply( toggle.graphic.gameObject );
            // Only the highlight, pressed and disable assets go to this suite, and it is applied
            // to the target itself rather than to the background or checkmark child.
            SelectableLocalSkinSuite selectableLocalSkinSuite = new SelectableLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier,
                Highlight = this.OptionSkinDefine.Highlight,
                Pressed = this.OptionSkinDefine.Pressed,
                Disable = this.OptionSkinDefine.Disable
            };
            selectableLocalSkinSuite.Apply( target );
        }

        /// <summary>
        /// This field is read afresh on every Apply, so edits to it show only at the next Apply.
        /// </summary>
        public OptionSkinDefine OptionSkinDefine = new OptionSkinDefine();


    }


    /// <summary>
    /// Listeners tell the two slots apart by the key passed with each event, One or Two.
    /// </summary>
    [Serializable]
    public class TwoSprite
    {
        public SpriteChanged OnSpriteChanged { get; private set; }
        public const string One="One";
        public const string Two = "Two";
        public TwoSprite()
        {
            this.OnSpriteChanged = new SpriteChanged();
        }
        /// <summary>
        /// Unity's serializer writes this field directly, so a sprite loaded that way raises no
        /// OnSpriteChanged.
        /// </summary>
        [SerializeField]
        private Sprite _spriteOne;
        public Sprite SpriteOne
        {
            get { return _spriteOne; }
            set {
                
                this._spriteOne = value; 
                // The event fires on every set, even when the same sprite is assigned again.
                this.OnSpriteChanged?.Invoke( One , this._spriteOne );
            }
        }


        [SerializeField]
        private Sprite _spriteTwo;
        public Sprite SpriteTwo
        {
            get { return _spriteTwo; }
            set {
                this._spriteTwo = value;
                this.OnSpriteChanged?.Invoke( Two , this._spriteTwo );
            }
        }
    }

    [Serializable]
    public class SelectItem
    {
        //裡面的選項大小變更時
        public Action<Vector2> OnSizeChanged;
        public Action<Vector2> OnIconSizeChanged;
        //選項按鈕上的圖示或文字 換了的觸發
        public Action<Sprite> OnNormalChanged;
        public Action<Sprite> OnHighlightedChanged;
        public Action<Sprite> OnPressedChanged;
        public Action<Sprite> OnDisabledChanged;
        public Action<Sprite> OnCheckmarkChanged;

        public Action<Font> OnFontChanged;
        public Action<FontStyle> OnFontStyleChanged;
        public Action<int> OnFontSizeChanged;

        public Action<Color> OnNormalColorChanged;
        public Action<Color> OnHighlightedColorChanged;
        public Action<Color> OnPressedColorChanged;
        public Action<Color> OnDisabledColorChanged;

        public Toggle Toggle { get; private set; }
        public Text Text { get; private set; }
        public TextSelectableColor TextSelectableColor { get; private set; }
        public RectTransform RectTransform { get; private set; }

        private readonly LayoutElement _layout;
        private readonly Image _background;
        /// <summary>
        /// SpriteState is a struct, so edits go to this copy, taken again from the Toggle first, and
        /// the whole copy is written back to the Toggle each time; editing Toggle.spriteState in
        /// place would change nothing.
        /// </summary>
        private SpriteState _spriteState;
        private readonly Image _checkmark;

        /// <summary>
        /// This default of 152 by 30 is pushed into the LayoutElement by the constructor, so the
        /// layout matches Size before it is ever set.
        /// </summary>
        private Vector2 _size = new Vector2( 152,30);
        public Vector2 Size
        {
            get { return _size; }
            set
            {
                _size = value;
                // A layout group reads these preferred values, which lets Size drive the item's
                // footprint in a list.
                _layout.preferredWidth = _size.x;
                _layout.preferredHeight = _size.y;
                this.OnSizeChanged?.Invoke( _size );
            }
        }

        private Vector2 _iconSize = new Vector2(16,16);
        public Vector2 IconSize
        {
            get { return _iconSize; }
            set
            {
                _iconSize = value;
                // sizeDelta equals the checkmark's width and height only when its anchors meet at
                // one point. With stretched anchors it is added to the anchored area instead.
                _checkmark.rectTransform.sizeDelta = _iconSize;
                this.OnIconSizeChanged?.Invoke( _iconSize );
            }
        }



        public Sprite NormalSprite
        {
            get { return _background.sprite; }
            set
            {
                // Under SpriteSwap the target graphic keeps its own sprite for the normal state,
                // so the normal sprite lives on the background Image rather than in the
                // SpriteState.
                _background.sprite = value;
                this.OnNormalChanged?.Invoke( value );
            }
        }
        public Sprite HighlightedSprite
        {
            get { return this.Toggle.spriteState.highlightedSprite; }
            set
            {
                // Reading the Toggle's state again first keeps any change made elsewhere to the
                // other two state sprites.
                _spriteState = this.Toggle.spriteState;
                _spriteState.highlightedSprite = value;
                this.Toggle.spriteState = _spriteState;
                this.OnHighlightedChanged?.Invoke( value );
            }
        }
        public Sprite PressedSprite
        {
            get { return this.Toggle.spriteState.pressedSprite; }
            set
            {
                _spriteState = this.Toggle.spriteState;
                _spriteState.pressedSprite = value;
                this.Toggle.spriteState = _spriteState;
                this.OnPressedChanged?.Invoke( value );
            }
        }
        public Sprite DisabledSprite
        {
            get { return this.Toggle.spriteState.disabledSprite; }
            set
            {
                _spriteState = this.Toggle.spriteState;
                _spriteState.disabledSprite = value;
                this.Toggle.spriteState = _spriteState;
                this.OnDisabledChanged?.Invoke( value );
            }
        }

        public Sprite CheckmarkSprite
        {
            get { return _checkmark.sprite; }
            set
            {
                _checkmark.sprite = value;
                this.OnCheckmarkChanged?.Invoke( value );
            }
        }
        public Font Font
        {
            get { return Text.font; }
            set
            {
                Text.font = value;
                // The callback receives the value now stored on the Text, not the raw argument.
                this.OnFontChanged?.Invoke( Text.font );
            }
        }
        public FontStyle FontStyle
        {
            get { return Text.fontStyle; }
            set
            {
                Text.fontStyle = value;
                this.OnFontStyleChanged?.Invoke( Text.fontStyle );
            }
        }
        public int FontSize
        {
            get { return Text.fontSize; }
            set
            {
                Text.fontSize = value;
                this.OnFontSizeChanged?.Invoke( Text.fontSize );
            }
        }

        /// <summary>
        /// Only the normal color is also written to Text.color, so the text shows it at once. For
        /// example, setting red turns idle text red right away, while a new highlighted color waits
        /// for TextSelectableColor to apply it.
        /// </summary>
        public Color NormaColor
        {
            get { return this.TextSelectableColor.ColorBlock.NormalColor; }
            set
            {
                this.TextSelectableColor.ColorBlock.NormalColor = value;
                this.Text.color = value;
                this.OnNormalColorChanged?.Invoke( value );
            }
        }
        public Color HighlightedColor
        {
            get { return this.TextSelectableColor.ColorBlock.HightLightColor; }
            set {
                this.TextSelectableColor.ColorBlock.HightLightColor = value;
                this.OnHighlightedColorChanged?.Invoke( value );
            }
        }
        public Color PressedColor
        {
            get { return this.TextSelectableColor.ColorBlock.PressColor; }
            set {
                this.TextSelectableColor.ColorBlock.PressColor = value;
                this.OnPressedColorChanged?.Invoke( value );
            }
        }
        public Color DisabledColor
        {
            get { return this.TextSelectableColor.ColorBlock.DisableColor; }
            set {
                this.TextSelectableColor.ColorBlock.DisableColor = value;
                this.OnDisabledColorChanged?.Invoke( value );
            }
        }

        /// <summary>
        /// The item needs a Toggle and a LayoutElement on the same object, Images as its
        /// targetGraphic and graphic, and a Text and TextSelectableColor on itself or a child. The
        /// "as Image" casts give null for any other graphic type, and the setters that use them
        /// would then throw.
        /// </summary>
        public SelectItem( RectTransform item )
        {
            this.RectTransform = item;
            this.Toggle = item.GetComponent<Toggle>();
            // The transition is forced to SpriteSwap so that the highlighted, pressed and disabled
            // sprites in the SpriteState are what the Toggle shows.
            this.Toggle.transition = Selectable.Transition.SpriteSwap;
            this._background = this.Toggle.targetGraphic as Image;
            this._spriteState = this.Toggle.spriteState;
            this._checkmark = this.Toggle.graphic as Image;
            this.Text = item.GetComponentInChildren<Text>();
            this.TextSelectableColor = item.GetComponentInChildren<TextSelectableColor>();
            // Linking the color component to this Text lets it recolor the label as the toggle
            // changes state.
            this.TextSelectableColor.TargetText = this.Text;
            // The label starts in the normal color of the color block, matching what the
            // NormaColor getter reports.
            this.Text.color = this.TextSelectableColor.ColorBlock.NormalColor;

            this._layout = this.Toggle.GetComponent<LayoutElement>();
            this._layout.preferredWidth = this._size.x;
            this._layout.preferredHeight = this._size.y;
        }

        /// <summary>
        /// Dispose clears every callback so that holders get no further calls. The wrapped
        /// components are left as they are, and setters still work afterwards but notify no one.
        /// </summary>
        public void Dispose()
        {
            this.OnSizeChanged = null;
            this.OnIconSizeChanged = null;
            this.OnNormalChanged = null;
            this.OnHighlightedChanged = null;
            this.OnPressedChanged = null;
            this.OnDisabledChanged = null;
            this.OnCheckmarkChanged = null;

            this.OnFontChanged = null;
            this.OnFontStyleChanged = null;
            this.OnFontSizeChanged = null;

            this.OnNormalColorChanged = null;
            this.OnHighlightedColorChanged = null;
            this.OnPressedColorChanged = null;
            this.OnDisabledColorChanged = null;
        }
    }
}
