/*
 * Holds the sprite asset names for a banner panel's background and for its previous-page and
 * next-page buttons. There is one name per button state: normal, disabled, highlighted and
 * pressed. The fields are public and mutable, so each instance's defaults can be replaced.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class BannerSkinDefine
    {
        public String AssetName = "轮播_面板_底板";
        public String BannerPreviewNormal = "轮播_面板_上一页_normal";
        public String BannerPreviewDisable = "轮播_面板_上一页_disabled";
        public String BannerPreviewHighlighted = "轮播_面板_上一页_highlighted";
        public String BannerPreviewPressed = "轮播_面板_上一页_pressed";

        public String BannerNextviewNormal = "轮播_面板_下一页_normal";
        public String BannerNextviewDisable = "轮播_面板_下一页_disabled";
        public String BannerNextviewHighlighted = "轮播_面板_下一页_highlighted";
        public String BannerNextviewPressed = "轮播_面板_下一页_pressed";
    }
}
