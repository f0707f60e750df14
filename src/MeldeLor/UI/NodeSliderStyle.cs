/*
 * Draws a row of node markers along a slider. NodeGroup holds NodeSegment + 1 Image children
 * cloned from Template and spread evenly over the slider width, and each node is lit with the
 * normal sprite and color once the slider value reaches its step value. LoadStyle must run after
 * SetTarget and before any setter or slider event is used, because it finds the Node root,
 * NodeGroup and Template and hooks a size listener on the slider background. Property setters,
 * transition changes and slider events all lead into the UpdateNodeChild helpers, which fetch the
 * Images or Texts under NodeGroup again on every call instead of caching them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class NodeSliderStyle : NormalSliderStyle, ISliderEvent
    {
        /// <summary>
        /// Both colors start white, so lit and unlit nodes differ only by sprite until a color is
        /// set.
        /// </summary>
        private Color _nodeNormalColor = Color.white;
        private Color _nodeDisableColor = Color.white;

        /// <summary>
        /// _nodeSegment is the number of gaps between nodes, and the node count is one more than
        /// that.
        /// </summary>
        private int _nodeSegment = SliderDefine.NodeSegment;
        private NodeTypeEnum _nodeTypeEnum = SliderDefine.NodeTypeEnum;

        private RectTransform _nodeGroup;
        private Transform _childrenTemplate;

        /// <summary>
        /// Last measured slider width, used to space the nodes; size events and each label
        /// repositioning refresh it.
        /// </summary>
        private float _width;
        private RectTransformRectSizeListener _rectTransformListener;

        public NodeSliderStyle() : base()
        {
            // Labels start hidden, and SegmentChange later sets their visibility from ShowEnum.
            IsShowLabel = false;
        }

        #region Style
        public override void LoadStyle()
        {
            // Throws if the slider has no Node child, so the style cannot load without its node
            // hierarchy.
            StyleRoot = Parent.Find("Node");
            if (!StyleRoot) throw new NullReferenceException("NodeSliderStyle.Node");
            StyleRoot.gameObject.SetActive(true);

            // The listener sits on the background image's object, so the nodes are spaced again
            // whenever that rect resizes. Without a background, spacing only updates when
            // LoadStyle runs or NodeSegment changes.
            ImageSpriteSwap imageSpriteSwap = SliderExtension.Background;
            if (imageSpriteSwap != null)
            {
                _rectTransformListener = imageSpriteSwap.gameObject.AddComponent<RectTransformRectSizeListener>();
                _rectTransformListener.OnSizeChange += OnSizeChange;
            }

            _nodeGroup = StyleRoot.Find("NodeGroup") as RectTransform;
            _childrenTemplate = StyleRoot.Find("Template");

            // Measures the width before SegmentChange so that the first layout of the nodes uses
            // the real width rather than zero.
            RectTransform rectTransform = SliderExtension.transform as RectTransform;
            if (rectTransform != null)
                OnSizeChange(rectTransform.rect.width, rectTransform.rect.height);

            // Also refreshes a NodeGroup that already holds NodeSegment + 1 children, such as the
            // nodes an earlier load left, for the current value and range.
            SegmentChange(_nodeSegment);
        }

        public override void UnloadStyle()
        {
            if (_rectTransformListener != null)
            {
                // The delegate is cleared before the component is destroyed so it no longer refers
                // to this style. The nodes under NodeGroup stay in place, and the base class only
                // hides the style root.
                _rectTransformListener.OnSizeChange = null;
                GameObject.DestroyImmediate(_rectTransformListener);
            }
            base.UnloadStyle();
        }

        /// <summary>
        /// Only Normal and Disabled repaint; any other state leaves newSprite null and returns
        /// early. Only nodes whose step value is at or below the current value are touched, so
        /// unlit nodes keep whatever sprite and color they already had.
        /// </summary>
        public override void OnTranstionStausChanged(TranstionStaus staus)
        {
            Sprite newSprite = null;

            Color nodeNormalColor = NodeNormalColor;
            switch (staus)
            {
                case TranstionStaus.Normal:
                    {
                        newSprite = _nodeTypeEnum == NodeTypeEnum.Circle ? SliderExtension.NodeIcon.CircleNormalSprite : SliderExtension.NodeIcon.RectangleNormalSprite;
                        break;
                    }

                case TranstionStaus.Disabled:
                    {
                        newSprite = _nodeTypeEnum == NodeTypeEnum.Circle ? SliderExtension.NodeIcon.CircleDisableSprite : SliderExtension.NodeIcon.RectangleDisableSprite;
                        nodeNormalColor = NodeDisableColor;
                        break;
                    }
            }

            if (newSprite == null) return;

            // The true argument includes inactive children, so hidden nodes are updated as well.
            Image[] imgs = _nodeGroup.GetComponentsInChildren<Image>(true);
            for (int i = 0; i < imgs.Length; i++)
            {
                var value = GetStepValue(i, imgs.Length);

                if (value <= SliderExtension.Value)
                {
                    imgs[i].color = nodeNormalColor;
                    imgs[i].sprite = newSprite;
                }
            }
        }

        /// <summary>
        /// Setting either color repaints the nodes at once, which needs LoadStyle to have found
        /// NodeGroup first.
        /// </summary>
        public Color NodeNormalColor
        {
            get { return _nodeNormalColor; }
            set
            {
                _nodeNormalColor = value;
                UpdateNodeChildColor(SliderExtension.Value);
            }
        }

        public Color NodeDisableColor
        {
            get { return _nodeDisableColor; }
            set
            {
                _nodeDisableColor = value;
                UpdateNodeChildColor(SliderExtension.Value);
            }
        }

        /// <summary>
        /// Height is passed along, but only the width affects node spacing.
        /// </summary>
        private void OnSizeChange(float width, float height)
        {
            UpdateSize(width, height);
            UpdateNodeChildPosition();
        }

        private void UpdateSize(float width, float height)
        {
            _width = width;
        }

        /// <summary>
        /// Clones the template under NodeGroup, activates the clone and gives it the disabled
        /// sprite, sized to that sprite's texture in pixels. If the current shape has no disabled
        /// sprite, the clone keeps the template's sprite and size. UpdateNodeChild recolors and
        /// re-sprites new nodes right afterwards.
        /// </summary>
        private void CreateNode(Transform parentObj, GameObject perfab)
        {
            GameObject go = GameObject.Instantiate(perfab, parentObj);

            go.gameObject.SetActive(true);
            Sprite tempSprite = _nodeTypeEnum == NodeTypeEnum.Circle ? SliderExtension.NodeIcon.CircleDisableSprite : SliderExtension.NodeIcon.RectangleDisableSprite;

            if (!tempSprite) return;

            go.GetComponent<Image>().sprite = tempSprite;
            RectTransform rectTransform = go.transform as RectTransform;
            if (rectTransform != null)
                rectTransform.sizeDelta = new Vector2(tempSprite.texture.width, tempSprite.texture.height);
        }

        private void UpdateNodeChild()
        {
            // Runs every refresh step against the current children and value; SegmentChange calls
            // it after adding or removing nodes.
            UpdateNodeChildPosition();
            UpdateNodeChildColor(SliderExtension.Value);
            UpdateNodeChildSprite(SliderExtension.Value);
            UpdateNodeChildLabelText();
        }

        private void UpdateNodeChildPosition()
        {
            // Example: a width of 300 and NodeSegment 3 give a stepWidth of 100, which places four
            // nodes at x = 0, 100, 200 and 300 in hierarchy order.
            float stepWidth = _width / NodeSegment;
            Image[] imgs = _nodeGroup.GetComponentsInChildren<Image>(true);
            for (int i = 0; i < imgs.Length; i++)
            {
                imgs[i].rectTransform.anchoredPosition = new Vector2(i * stepWidth, 0); ;
            }

            // A horizontal slider maps to LeftToRight and any other direction to BottomToTop; this
            // only selects the label rotation.
            UpdateNodeChildLabelTextPosition(SliderExtension.Direction == SliderDirection.Horizontal ? Slider.Direction.LeftToRight : Slider.Direction.BottomToTop);
        }

        private void UpdateNodeChildColor(float value)
        {
            Image[] imgs = _nodeGroup.GetComponentsInChildren<Image>(true);
            for (int i = 0; i < imgs.Length; i++)
            {
                var nodeValue = GetStepValue(i, imgs.Length);

                // When the slider is not interactable, every node takes the disabled color
                // whatever the value.
                if (SliderExtension.Interactable)
                    imgs[i].color = nodeValue <= value ? NodeNormalColor : NodeDisableColor;
                else
                    imgs[i].color = NodeDisableColor;
            }
        }

        private void UpdateNodeChildSprite(float value)
        {
            Image[] imgs = _nodeGroup.GetComponentsInChildren<Image>(true);
            for (int i = 0; i < imgs.Length; i++)
            {
                var nodeValue = GetStepValue(i, imgs.Length);
                Sprite normal = _nodeTypeEnum == NodeTypeEnum.Circle ? SliderExtension.NodeIcon.CircleNormalSprite : SliderExtension.NodeIcon.RectangleNormalSprite;
                Sprite disable = _nodeTypeEnum == NodeTypeEnum.Circle ? SliderExtension.NodeIcon.CircleDisableSprite : SliderExtension.NodeIcon.RectangleDisableSprite;

                if (SliderExtension.Interactable)
                    imgs[i].sprite = nodeValue <= value ? normal : disable;
                else
                    imgs[i].sprite = disable;
            }
        }

        /// <summary>
        /// Example: Min 0, Max 10 and _nodeSegment 4 give a step of 2.5 and values 0, 2.5, 5 and
        /// 7.5. The last index is pinned to exactly 10, so a slider at its maximum lights the final
        /// node despite float rounding.
        /// </summary>
        private float GetStepValue(int index, int length)
        {
            float stepValue = (SliderExtension.MaxValue - SliderExtension.MinValue) / _nodeSegment;
            float nodeValue = SliderExtension.MinValue + stepValue * index;
            if (index == length - 1)
                nodeValue = SliderExtension.MaxValue;
            return nodeValue;
        }

        public int NodeSegment
        {
            get { return _nodeSegment; }
            set
            {
                // Zero or negative counts are ignored, so this setter never stores a zero divisor
                // for the step calculations.
                if (value <= 0) return;
                _nodeSegment = value;
                SegmentChange(_nodeSegment);
            }
        }

        public NodeTypeEnum NodeTypeEnum
        {
            get { return _nodeTypeEnum; }
            set
            {
                // Changing the shape swaps every node to that shape's disabled sprite and size,
                // then repaints them against the value.
                _nodeTypeEnum = value;
                OnNodeTypeEnumChange(_nodeTypeEnum);
            }
        }

        public bool IsShowLabel { get; private set; }

        /// <summary>
        /// Toggles only each Text's enabled flag and leaves the node objects active.
        /// </summary>
        public void ShowLabel(bool isShow)
        {
            IsShowLabel = isShow;
            Text[] texts = _nodeGroup.GetComponentsInChildren<Text>(true);
            foreach (Text text in texts)
                text.enabled = isShow;
        }

        private void UpdateNodeChildLabelText()
        {
            // Labels use MinValue + step × index, for example 0, 2.5, 5, 7.5 and 10 for Min 0, Max
            // 10 and four segments. The loop runs over the texts, not the nodes.
            float stepValue = (SliderExtension.MaxValue - SliderExtension.MinValue) / _nodeSegment;
            Text[] texts = _nodeGroup.GetComponentsInChildren<Text>(true);
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].text = NumberFormat.Format(SliderExtension.MinValue + stepValue * i);
            }
        }

        private void UpdateNodeChildLabelTextPosition(Slider.Direction direction)
        {
            RectTransform rectTransform = SliderExtension.transform as RectTransform;
            // Refreshes _width from the slider rect, but node positions are not recomputed here.
            UpdateSize(rectTransform.rect.width, rectTransform.rect.height);

            Text[] texts = _nodeGroup.GetComponentsInChildren<Text>(true);
            foreach (Text text in texts)
            {
                // Both branches use the same TemplateText offset; vertical sliders differ only by
                // a turn of -90 degrees about Z.
                if (direction == Slider.Direction.LeftToRight || direction == Slider.Direction.RightToLeft)
                {
                    text.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    text.rectTransform.anchoredPosition = SliderExtension.TemplateText.TextOffset;
                }
                else
                {
                    text.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    text.rectTransform.anchoredPosition = SliderExtension.TemplateText.TextOffset;
                }
            }
        }

        /// <summary>
        /// Keeps NodeGroup at exactly nodeSegment + 1 children. Extra children are destroyed from
        /// the end, and missing ones are cloned from Template; the nodes are refreshed either way.
        /// </summary>
        private void SegmentChange(int nodeSegment)
        {
            int children = _nodeGroup.childCount;
            // Example: NodeSegment 3 needs 4 nodes. With 6 children, indexes 5 and 4 are
            // destroyed; with 2 children, two clones are added.
            int nodeCount = nodeSegment + 1;

            if (children > nodeCount)
            {
                // DestroyImmediate removes the nodes before UpdateNodeChild collects the remaining
                // Images, whereas a deferred Destroy would leave them among the children until the
                // end of the frame.
                for (int i = children - 1; i >= nodeCount; i--)
                    GameObject.DestroyImmediate(_nodeGroup.GetChild(i).gameObject);
            }
            else if (children < nodeCount)
            {
                int newCount = nodeCount - children;
                for (int i = 0; i < newCount; i++)
                    CreateNode(_nodeGroup, _childrenTemplate.gameObject);
            }

            UpdateNodeChild();
            // Labels are shown only when ShowEnum is ShowAll; each call resets their visibility.
            ShowLabel(SliderExtension.ShowEnum == ShowEnum.ShowAll);
        }

        private void OnNodeTypeEnumChange(NodeTypeEnum nodeTypeEnum)
        {
            Image[] imgs = _nodeGroup.GetComponentsInChildren<Image>(true);
            Sprite sprite = nodeTypeEnum == NodeTypeEnum.Circle ? SliderExtension.NodeIcon.CircleDisableSprite : SliderExtension.NodeIcon.RectangleDisableSprite;

            // If the new shape has no sprite, nothing changes at all, not even the colors.
            if (!sprite) return;

            Vector2 spriteSize = new Vector2(sprite.texture.width, sprite.texture.height);
            foreach (var img in imgs)
            {
                img.sprite = sprite;
                img.rectTransform.sizeDelta = spriteSize;
            }

            UpdateNodeChildColor(SliderExtension.Value);
            UpdateNodeChildSprite(SliderExtension.Value);
            ShowLabel(SliderExtension.ShowEnum == ShowEnum.ShowAll);
        }
        #endregion

        #region ISliderEvent
        /// <summary>
        /// Re-applies the node sprites for the current value and shape and leaves the colors as
        /// they are.
        /// </summary>
        public void UpdateNodeIcon()
        {
            UpdateNodeChildSprite(SliderExtension.Value);
        }
        #endregion

        #region Setting
        internal void UpdateTextOffset(Vector2 textOffset)
        {
            // Label positions are read from SliderExtension.TemplateText.TextOffset and the slider
            // direction.
            UpdateNodeChildLabelTextPosition(SliderExtension.Direction == SliderDirection.Horizontal ? Slider.Direction.LeftToRight : Slider.Direction.BottomToTop);
        }

        internal void UpdateTextFont(Font font)
        {
            // Each text setter applies to every label under NodeGroup, hidden ones included.
            Text[] texts = _nodeGroup.GetComponentsInChildren<Text>(true);
            foreach (Text text in texts)
            {
                text.font = font;
            }
        }

        internal void UpdateTextFontStyle(FontStyle fontStyle)
        {
            Text[] texts = _nodeGroup.GetComponentsInChildren<Text>(true);
            foreach (Text text in texts)
            {
                text.fontStyle = fontStyle;
            }
        }

        internal void UpdateTextFontSize(int fontSize)
        {
            Text[] texts = _nodeGroup.GetComponentsInChildren<Text>(true);
            foreach (Text text in texts)
            {
                text.fontSize = fontSize;
            }
        }

        internal void UpdateTextColor(Color color)
        {
            Text[] texts = _nodeGroup.GetComponentsInChildren<Text>(true);
            foreach (Text text in texts)
            {
                text.color = color;
            }
        }
        #endregion

        #region Slider Event
        public void OnDirectionChanged(Slider.Direction direction)
        {
            // Passes the uGUI direction straight through; only horizontal versus vertical affects
            // the labels.
            UpdateNodeChildLabelTextPosition(direction);
        }

        /// <summary>
        /// Whole-number mode can round the slider value, so the lit state is recomputed; labels are
        /// not reformatted.
        /// </summary>
        public void OnWholeNumbersChanged(bool isWholeNumbers)
        {
            UpdateNodeChildColor(SliderExtension.Value);
            UpdateNodeChildSprite(SliderExtension.Value);
        }

        /// <summary>
        /// A new minimum shifts every step value and label, so color, sprite and label text are all
        /// rebuilt. Positions stay as they are because spacing depends only on width.
        /// </summary>
        public void OnMinChanged(float min)
        {
            UpdateNodeChildColor(SliderExtension.Value);
            UpdateNodeChildSprite(SliderExtension.Value);
            UpdateNodeChildLabelText();
        }

        /// <summary>
        /// Same refresh as OnMinChanged, for the upper bound.
        /// </summary>
        public void OnMaxChanged(float max)
        {
            UpdateNodeChildColor(SliderExtension.Value);
            UpdateNodeChildSprite(SliderExtension.Value);
            UpdateNodeChildLabelText();
        }

        public void OnValueChanged(float value)
        {
            UpdateNodeChildColor(value);
            UpdateNodeChildSprite(SliderExtension.Value);
        }
        #endregion
    }
}
