/*
 * Skins the tree CalendarCreator builds by finding each child by name and handing it to the
 * matching skin suite. Every suite shares DefaultIdentifier and takes its asset names from
 * SkinDefine. Apply handles the panels, both dropdowns, the two arrow buttons and the today
 * button, then calls ApplyCalendarItem to give every date toggle its normal, selected, highlighted
 * and pressed sprites. The nested dropdown suite skins a dropdown's background and its Arrow
 * child.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI.Calendar
{
    public class CalendarLocalSkinSuite : ISkinSuite
    {
        #region 属性

        /// <summary>
        /// 加载皮肤的默认标识
        /// </summary>
        public string DefaultIdentifier { get; set; } = "Calendar_@1x";

        /// <summary>
        /// 定义的皮肤
        /// </summary>
        public CalendarSkinDefine SkinDefine { get; set; } = new CalendarSkinDefine();

        #endregion

        #region 方法

        /// <summary>
        /// Paths must match the names CalendarCreator gives the children; a missing child makes
        /// Find return null and the .gameObject access throw.
        /// </summary>
        public void Apply(GameObject target)
        {
            // One image suite skins both panels with the same background asset.
            var image = new ImageLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = new ImageSkinDefine
                {
                    AssetName = SkinDefine.PanelBackground
                }
            };
            image.Apply(target.transform.Find("NavigationPanel").gameObject);
            image.Apply(target.transform.Find("DateTimePanel").gameObject);

            // The SkinDefine initializer sets members on the DropDownSkinDefine the property
            // already created, rather than replacing it.
            var unityDropDown = new UnityDropDownLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                SkinDefine =
                {
                    Background = SkinDefine.DropdownBackground,
                    DownLevelArrowNormal = SkinDefine.DropdownArrow
                }
            };
            var year = target.transform.Find("NavigationPanel/YearDropdown");
            unityDropDown.Apply(year.gameObject);
            var month = target.transform.Find("NavigationPanel/MonthDropdown");
            unityDropDown.Apply(month.gameObject);

            var preMonth = new ButtonLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = new ButtonSkinDefine
                {
                    Normal = SkinDefine.LeftArrowNormal,
                    Highlight = SkinDefine.LeftArrowHighlighted,
                    Pressed = SkinDefine.LeftArrowPressed,
                    Disable = SkinDefine.LeftArrowDisabled
                }
            };
            var preButton = target.transform.Find("NavigationPanel/PreMonth");
            preMonth.Apply(preButton.gameObject);

            var nextMonth = new ButtonLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = new ButtonSkinDefine
                {
                    Normal = SkinDefine.RightArrowNormal,
                    Highlight = SkinDefine.RightArrowHighlighted,
                    Pressed = SkinDefine.RightArrowPressed,
                    Disable = SkinDefine.RightArrowDisabled
                }
            };
            var nextButton = target.transform.Find("NavigationPanel/NextMonth");
            nextMonth.Apply(nextButton.gameObject);

            // The today button gets a single image, with no separate highlighted or pressed
            // sprites.
            var today = new ImageLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = new ImageSkinDefine
                {
                    AssetName = SkinDefine.Today
                }
            };
            today.Apply(target.transform.Find("NavigationPanel/TodayButton").gameObject);

            ApplyCalendarItem(target);
        }

        public void ApplyCalendarItem(GameObject target)
        {
            // The toggles are collected once up front and each load callback uses this array, so
            // toggles added later get none of these sprites.
            var toggles = target.GetComponentsInChildren<Toggle>();
            SkinSuiteUtility.Load(DefaultIdentifier, SkinDefine.DateTimeNormal, sp =>
            {
                foreach (var toggle in toggles)
                {
                    (toggle.targetGraphic as Image).sprite = sp;
                    var selectable = toggle.GetComponent<Selectable>();
                    // Sprite swap replaces colour tinting, and the disabled state reuses the
                    // normal sprite, so disabled days look like ordinary ones.
                    selectable.transition = Selectable.Transition.SpriteSwap;
                    // spriteState is a struct, so it is copied, changed and assigned back;
                    // changing only the copy would have no effect.
                    var spriteState = selectable.spriteState;
                    spriteState.disabledSprite = sp;
                    selectable.spriteState = spriteState;
                }
            });
            // The selected sprite goes on toggle.graphic, the image that shows only while the
            // toggle is on.
            SkinSuiteUtility.Load(DefaultIdentifier, SkinDefine.DateTimeSelected, sp =>
            {
                foreach (var toggle in toggles)
                {
                    (toggle.graphic as Image).sprite = sp;
                }
            });
            SkinSuiteUtility.Load(DefaultIdentifier, SkinDefine.DateTimeHighlighted, sp =>
            {
                foreach (var toggle in toggles)
                {
                    var selectable = toggle.GetComponent<Selectable>();
                    var spriteState = selectable.spriteState;
                    spriteState.highlightedSprite = sp;
                    selectable.spriteState = spriteState;
                }
            });
            SkinSuiteUtility.Load(DefaultIdentifier, SkinDefine.DateTimePressed, sp =>
            {
                foreach (var toggle in toggles)
                {
                    var selectable = toggle.GetComponent<Selectable>();
                    var spriteState = selectable.spriteState;
                    spriteState.pressedSprite = sp;
                    selectable.spriteState = spriteState;
                }
            });
        }

        #endregion

        class UnityDropDownLocalSkinSuite
        {
            public string DefaultIdentifier { get; set; }

            public DropDownSkinDefine SkinDefine { get; set; } = new DropDownSkinDefine();

            /// <summary>
            /// One ImageSkinDefine is shared and its AssetName changed between the two Apply calls,
            /// so each call uses the asset set just before it; the target needs an Arrow child.
            /// </summary>
            public void Apply(GameObject target)
            {
                var image = new ImageSkinDefine();
                var suite = new ImageLocalSkinSuite
                {
                    DefaultIdentifier = DefaultIdentifier,
                    ImageSkinDefine = image
                };

                image.AssetName = SkinDefine.Background;
                suite.Apply(target);

                image.AssetName = SkinDefine.DownLevelArrowNormal;
                suite.Apply(target.transform.Find("Arrow").gameObject);
            }
        }
    }
}
