/*
 * Maps slider style enums to style classes and back. CreateStyle instantiates the mapped type by
 * reflection, and the two Get methods classify an existing style instance.
 */
using System;
using System.Collections.Generic;

namespace MeldeLor.UI
{
    public class SliderStyleHelper
    {
        private static readonly Dictionary<SliderStyleEnum, Type> StyleDic;

        static SliderStyleHelper()
        {
            StyleDic = new Dictionary<SliderStyleEnum, Type>
            {
                { SliderStyleEnum.Normal, typeof(NormalSliderStyle) },
                { SliderStyleEnum.Node, typeof(NodeSliderStyle) }
            };
        }

        internal static ISliderStyle CreateStyle(SliderStyleEnum styleEnum)
        {
            // Unmapped enum values fall back to a plain NormalSliderStyle. Activator relies on the
            // public parameterless constructors that both mapped classes have.
            Type value = typeof(NormalSliderStyle);
            if (StyleDic.ContainsKey(styleEnum))
                value = StyleDic[styleEnum];
            return Activator.CreateInstance(value) as ISliderStyle;
        }

        internal static SliderStyleEnum GetInternalStyleEnum(ISliderStyle style)
        {
            if (style is NodeSliderStyle)
                return SliderStyleEnum.Node;
            else
                return SliderStyleEnum.Normal;
        }

        internal static SliderStyle GetStyleEnum(ISliderStyle style)
        {
            // A node style splits by shape into CircleNode or RectangleNode; anything else, null
            // included, reports Normal.
            NodeSliderStyle nodeSliderStyle = style as NodeSliderStyle;

            if (nodeSliderStyle != null)
            {
                if (nodeSliderStyle.NodeTypeEnum == NodeTypeEnum.Circle)
                    return SliderStyle.CircleNode;
                else
                    return SliderStyle.RectangleNode;
            }
            else
                return SliderStyle.Normal;
        }
    }
}
