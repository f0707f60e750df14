/*
 * Implements the text style of pagination: it keeps the current page and the page count, forwards
 * page changes to the wrapped proxy and has the PageInputController in the owner's text-style
 * object redraw. Enter must run before the font setters, Cur, Amount or the page steps are used,
 * because it finds _inputController and hands this instance to it.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace MeldeLor.UI
{
    internal class TextPagination:IPagination
    {
        private int _amount;
        private int _cur;

        private PageInputController _inputController;

        private readonly IPagination _proxy;

        private Font _font;

        private FontStyle _fontStyle;

        private int _fontSize;

        private Color _fontColor;

        public int Cur
        {
            get { return _cur; }
            set
            {
                // SetStruct returns false for an unchanged value, so an equal value neither
                // reaches the proxy nor redraws; no range check is done here.
                if (!SetPropertyUtility.SetStruct(ref _cur, value)) return;
                _proxy.Cur = value;
                UpdateText();
            }
        }

        public int DisplayAmount { get; set; }

        public Pagination.LayoutMode Layout { get; set; }

        public int Amount
        {
            get { return _amount; }
            set
            {
                // The text is redrawn only when the count actually changes.
                if (SetPropertyUtility.SetStruct(ref _amount, value))
                    UpdateText();
            }
        }

        public Vector2 CellSize { get; set; }

        public float Spacing { get; set; }

        public Sprite OnSprite { get; set; }

        public Sprite OffSprite { get; set; }

        public Font Font
        {
            get { return _font; }
            set
            {
                _font = value;
                _inputController.SetFont(_font);
            }
        }

        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set
            {
                _fontStyle = value;
                _inputController.SetFontStyle(_fontStyle);
            }
        }

        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                _fontSize = value;
                _inputController.SetFontSize(_fontSize);
            }
        }

        public Color FontColor
        {
            get { return _fontColor; }
            set
            {
                _fontColor = value;
                _inputController.SetFontColor(_fontColor);
            }
        }

        public TextPagination([NotNull]IPagination proxy)
        {
            _proxy = proxy;
        }

        #region IPagination

        public void Enter(GameObject owner)
        {
            // Finds the object for Pagination.Style.Text under owner and links its input
            // controller back to this instance before the first redraw.
            var obj = PaginationUtils.GetStyleGameObject(owner, Pagination.Style.Text);
            _inputController = obj.GetComponent<PageInputController>();
            _inputController.Pagination = this;
            UpdateText();
        }

        public void Exit()
        {
        }

        public void ToPrePage()
        {
            // Both steps go through Cur, so the proxy update and the redraw happen too.
            Cur--;
        }

        public void ToNxtPage()
        {
            Cur++;
        }

        void UpdateText()
        {
            _inputController.UpdateText();
        }
        #endregion
    }
}
