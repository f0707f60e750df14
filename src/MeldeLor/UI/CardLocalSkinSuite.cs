/*
 * Skins a card according to its current style, using shared image and button skin suites fed with
 * asset names from CardSkinDefine. Apply reads the Card component on target and dispatches to one
 * branch per style. Each branch finds its parts through CardUtils paths, so the parts for that
 * style must already exist, as CreateStyle builds them. The audio branch also makes both buttons
 * and the title bar fully transparent after skinning.
 */
using System;
using MeldeLor.UI.Skin.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class CardLocalSkinSuite : ISkinSuite
    {
        /// <summary>
        /// Copied onto the inner suites at the start of each branch.
        /// </summary>
        public string DefaultIdentifier { get; set; } = "Card_@1x";

        public CardSkinDefine CardSkinDefine { get; set; } = new CardSkinDefine();

        /// <summary>
        /// These suites are reused across calls, and each branch overwrites their identifier and
        /// define before use, so one branch's settings do not carry into the next.
        /// </summary>
        private readonly ImageLocalSkinSuite _imageLocalSkinSuite = new ImageLocalSkinSuite();
        private readonly ButtonLocalSkinSuite _buttonLocalSkinSuite = new ButtonLocalSkinSuite();

        public void Apply(GameObject target)
        {
            var card = target.GetComponent<Card>();
            switch (card.CardStyle)
            {
                case Card.Style.Audio:
                    ApplyAudio(target);
                    break;
                case Card.Style.Resources:
                    ApplyResources(target);
                    break;
                case Card.Style.BigImage:
                    ApplyBigImage(target);
                    break;
                // Reached only by a value outside the three declared styles, such as a cast
                // integer.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Skins the audio parts in three steps. The right background gets the Normal panel asset,
        /// and both card buttons get a fresh button suite's defaults. The download button uses the
        /// Download asset for all four states, so it looks the same in every state.
        /// </summary>
        void ApplyAudio(GameObject target)
        {
            var imageSkinDefine = new ImageSkinDefine();

            _imageLocalSkinSuite.DefaultIdentifier = DefaultIdentifier;
            _imageLocalSkinSuite.ImageSkinDefine = imageSkinDefine;
            imageSkinDefine.AssetName = CardSkinDefine.Normal;
            _imageLocalSkinSuite.Apply(CardUtils.GetRightBg(target));

            // A new suite is used here instead of _buttonLocalSkinSuite, so these buttons keep its
            // defaults rather than the download define assigned below.
            var buttonLocalSkinSuite = new ButtonLocalSkinSuite();
            buttonLocalSkinSuite.Apply(CardUtils.GetRightButton(target));
            buttonLocalSkinSuite.Apply(CardUtils.GetLeftButton(target));

            ButtonSkinDefine downloadDefine = new ButtonSkinDefine()
            {
                Normal = CardSkinDefine.Download,
                Highlight = CardSkinDefine.Download,
                Pressed = CardSkinDefine.Download,
                Disable = CardSkinDefine.Download,
            };
            _buttonLocalSkinSuite.DefaultIdentifier = DefaultIdentifier;
            _buttonLocalSkinSuite.ButtonSkinDefine = downloadDefine;
            _buttonLocalSkinSuite.Apply(CardUtils.GetDownloadButton(target));

            // Alpha 0 hides these images after skinning; an Image with zero alpha still takes
            // raycasts unless its raycast target is turned off.
            CardUtils.GetLeftButton(target).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            CardUtils.GetRightButton(target).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            CardUtils.GetTextBg(target).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        /// <summary>
        /// One image suite skins two parts in turn by changing AssetName between calls: Corner for
        /// the corner image, then TitleNormal for the title bar. The two buttons get a fresh
        /// suite's defaults.
        /// </summary>
        void ApplyResources(GameObject target)
        {
            var imageSkinDefine = new ImageSkinDefine();

            _imageLocalSkinSuite.DefaultIdentifier = DefaultIdentifier;
            _imageLocalSkinSuite.ImageSkinDefine = imageSkinDefine;
            imageSkinDefine.AssetName = CardSkinDefine.Corner;
            _imageLocalSkinSuite.Apply(CardUtils.GetCorner(target));

            imageSkinDefine.AssetName = CardSkinDefine.TitleNormal;
            _imageLocalSkinSuite.Apply(CardUtils.GetTextBg(target));

            var buttonLocalSkinSuite = new ButtonLocalSkinSuite();
            buttonLocalSkinSuite.Apply(CardUtils.GetRightButton(target));
            buttonLocalSkinSuite.Apply(CardUtils.GetLeftButton(target));
        }

        /// <summary>
        /// Only the title bar is skinned here; the image keeps its look from creation.
        /// </summary>
        void ApplyBigImage(GameObject target)
        {
            var imageSkinDefine = new ImageSkinDefine { AssetName = CardSkinDefine.TitleNormal };

            _imageLocalSkinSuite.DefaultIdentifier = DefaultIdentifier;
            _imageLocalSkinSuite.ImageSkinDefine = imageSkinDefine;
            _imageLocalSkinSuite.Apply(CardUtils.GetTextBg(target));
        }
    }
}
