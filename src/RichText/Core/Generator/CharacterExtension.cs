/*
 * Geometry helpers over Character: sub- and superscript scaling and vertical offset, and
 * spacing-extended edges that let neighbouring characters on a line or in a column meet without
 * gaps.
 */
namespace RichText.Core.Generator
{
    using UnityEngine;

    public static class CharacterExtension
    {
        public const float SizeShrinkage = 0.55f;

	public static float GetSizeShrinkage(this Character c)
	{
		// GetCharSize shrinks only the width, so a glyph measured at 10 by 20 under Sub or Sup
		// becomes 5.5 by 20.
		return c.Sub || c.Sup ? SizeShrinkage : 1;
	}

	public static float GetYOffset(this Character c)
	{
		var size = c.Size;
		float yOffset = 0;

		// With Size 20, Sub lowers the character by 1 and Sup raises it by 8; Sub wins if both are
		// set.
		if (c.Sub)
			yOffset = -size * 0.05F;
		else if (c.Sup)
			yOffset = size * 0.4F;

		return yOffset;
	}

	public static Vector2 GetCharSize(this Character c)
	{
		var charSize = c.Font.GetSize(c.Ch, c.Size);
		var shrink = GetSizeShrinkage(c);
		return new Vector2((charSize * shrink).x, charSize.y);
	}

	public static float GetHorzXMax(this Character c, float charSpacing)
	{
		float hMax = c.RectExtents.xMax + charSpacing;
		hMax = Mathf.Min(hMax, c.LineRectExtents.xMax);
		hMax = Mathf.RoundToInt(hMax);
		return hMax;
	}

	public static float GetHorzXMin(this Character c, ref Character preC, float charSpacing)
	{
		// A different previous character on the same line (equal line yMin) supplies its
		// spacing-extended right edge, so the two ranges touch; the first character is passed as
		// its own predecessor and falls back to its own xMin.
		if (preC.Idx != c.Idx && preC.LineRectExtents.yMin == c.LineRectExtents.yMin)
			return preC.GetHorzXMax(charSpacing);

		return c.RectExtents.xMin;
	}

	public static float GetVertYMin(this Character c, float spacing)
	{
		float vMin = c.RectExtents.yMin - spacing;
		vMin = Mathf.Max(vMin, c.LineRectExtents.yMin);
		vMin = Mathf.RoundToInt(vMin);
		return vMin;
	}

	public static float GetVertYMax(this Character c, ref Character preC, float charSpacing)
	{
		// The same rule applied vertically: characters sharing a column (equal line xMin) meet at
		// the previous character's lowered bottom edge.
		if (preC.Idx != c.Idx && preC.LineRectExtents.xMin == c.LineRectExtents.xMin)
			return preC.GetVertYMin(charSpacing);

		return c.RectExtents.yMax;
	}
    }
}
