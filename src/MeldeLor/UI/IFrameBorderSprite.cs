/*
 * Declares read-only sprite data for frame borders: whether a border exists, the border itself,
 * rect, inner and outer UVs, minimum size and padding.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IFrameBorderSprite
    {
        bool SpriteHasBorder { get; }

        Vector4 SpriteBorder { get; }

        Rect SpriteRect { get; }
        
        Vector4 SpriteInnerUv { get; }

        Vector2 SpriteMinSize { get; }

        Vector4 SpriteOuterUv { get; }

        Vector4 SpritePadding { get; }
    }
}
