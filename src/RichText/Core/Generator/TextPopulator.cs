/*
 * Drives a full text layout. CharacterPopulator turns the string into measured characters, an ITpc
 * chosen by TpcMode lays them out, and the results are copied into the UICharacter and UILine
 * lists that the hit-testing methods read. Populate's order matters: characters are measured
 * before layout, placeholder rects are reported after layout and before End is sent, and vertices
 * come last. The query methods work on the state of the last Populate, including _scaleFactor and
 * _charSpacing.
 */
namespace RichText.Core.Generator
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using UnityEngine;
	using global::RichText.Core.Fnt;
	using global::RichText.Core.Rendering;
	using global::RichText.Core.Tags;
	using global::RichText.Core.Solution.Native;

	public class TextPopulator
	{
		/// <summary>
		/// Static, so every TextPopulator shares the objects handed out by GetTpc.
		/// </summary>
		private static readonly ITpcMgr TpcMgr = new TpcMgr();

		private readonly CharacterPopulator _characterPopulator;
		private readonly IFontManager _fontManager;
		private readonly IRplGetter _rplGetter;
		
		private float _charSpacing;
		private float _scaleFactor = 1f;
		public int CharacterCount => Characters.Count;
		/// <summary>
		/// Same as CharacterCount, which includes the terminal character.
		/// </summary>
		public int CharacterCountVisible => CharacterCount;
		
		public int LineCount => Lines.Count;
		public Rect RectExtents { get; private set; }

		public IList<UICharacter> Characters { get; } = new List<UICharacter>(32);
		public IList<UILine> Lines { get; } = new List<UILine>();
		public IList<UIVertexs> Verts { get; } = new List<UIVertexs>();

		public TextPopulator(IFontManager fontManager, ITagParser tagParser)
		{
			if (fontManager == null) throw new ArgumentNullException("fontManager");
			if (tagParser == null) throw new ArgumentNullException("tagParser");

			_fontManager = fontManager;
			_characterPopulator = new CharacterPopulator(fontManager, tagParser);
			_rplGetter = new NativeFactory();
		}

		public bool Populate(string text, ref TextPopulatorSettings settings)
		{
			Init(ref settings);
			PopulateCharacters(text, settings.SupportRichText, settings.VirtualCharsNotify,  settings.ScaleFactor);

			// The returned ITpc is read again for extents and lines, so those steps must follow
			// this one.
			var generator = PopulateContent(_characterPopulator.Characters, ref settings);
			PopulateRectExtents(generator);
			PopulateCharacters(_characterPopulator.Characters, ref settings);
			// End is sent only after every placeholder rect has been reported in the step above.
			settings.VirtualCharsNotify?.End();
			PopulateLines(generator);

			if (settings.PopulateVertex)
				PopulateVertex(_characterPopulator.Characters, ref settings);

			return true;
		}

		public Character GetCharacter(int index)
		{
			return _characterPopulator.Characters[index];
		}

		private static ITpc PopulateContent(IList<Character> characters, ref TextPopulatorSettings settings)
		{
			var generator = TpcMgr.GetTpc(settings.TpcMode);
			
			generator.HorizontalOverflow = settings.HorizontalOverflow;
			generator.VerticalOverflow = settings.VerticalOverflow;
			generator.Pivot = settings.Pivot;
			generator.GenerationExtents = settings.GenerationExtents;
			// Spacing settings arrive unscaled and are converted to scaled units here, the same
			// way Init computes _charSpacing.
			generator.CharSpacing = settings.CharSpacing * settings.ScaleFactor;
			generator.LineSpacing = settings.LineSpacing * settings.ScaleFactor;
			generator.ScaleFactor = settings.ScaleFactor;
			generator.TextAnchor = settings.TextAnchor;
			generator.ContentOffset = settings.ContentOffset;
			generator.Size = settings.Size;
			generator.Populate(characters);
			return generator;
		}

		/// <summary>
		/// Runs before characters are populated because OnPopulatedMetadata fetches fonts from this
		/// same font manager.
		/// </summary>
		private void Init(ref TextPopulatorSettings settings)
		{
			_scaleFactor = settings.ScaleFactor;
			_charSpacing = settings.CharSpacing * settings.ScaleFactor;
			_fontManager.ScaleFactor = _scaleFactor;

		}

		private void PopulateCharacters(string text, bool supportRichText, IVirtualCharsNotify notify, float scaleFactor)
		{
			_characterPopulator.SupportRichText = supportRichText;
			_characterPopulator.VirtualCharsNotify = notify;
			_characterPopulator.ScaleFactor = scaleFactor;
			_characterPopulator.Populate(text);
		}

		/// <summary>
		/// Both preferred-size methods run a full Populate, replacing all state the query methods
		/// rely on.
		/// </summary>
		public float GetPreferredHeight(string str, ref TextPopulatorSettings settings)
		{
			Populate(str, ref settings);
			return RectExtents.height;
		}

		public float GetPreferredWidth(string str, ref TextPopulatorSettings settings)
		{
			Populate(str, ref settings);
			return RectExtents.width;
		}

		/// <summary>
		/// Each line's bottom is its topY minus its height. A point below every line returns
		/// LineCount, and a point in the gap above a line goes to the nearer line by the midpoint
		/// test below.
		/// </summary>
		public int GetCharacterLineFromPosition(Vector2 pos)
		{
			var scaledPosY = pos.y * _scaleFactor;
			float lastBotY = 0.0f;

			for (int i = 0; i < LineCount; ++i)
			{
				float topY = Lines[i].topY;
				float bottomY = topY - Lines[i].height;

				// Last line includes 1/2 of the spacing.
				if (scaledPosY > topY)
				{
					// When the previous bottom lies above this top, this is negative and the
					// threshold is the middle of the gap: bottom -20 and top -24 give -22, so y =
					// -21 returns the previous line and y = -23 this one. For the first line,
					// lastBotY starts at 0.
					float newLineHeight = topY - lastBotY;
					if (scaledPosY > topY - (0.5f * newLineHeight))
						return i - 1;
					else
						return i;
				}
				else if (scaledPosY > bottomY)
				{
					return i;
				}

				lastBotY = bottomY;
			}

			return LineCount;
		}

		public int GetCharacterIndexFromPosition(Vector2 pos)
		{
			if (LineCount == 0)
				return 0;

			// Line lookup scales pos.y, while x is compared unscaled by dividing cursorPos and the
			// scaled width plus spacing.
			int line = GetCharacterLineFromPosition(pos);

			if (line < 0)
				return 0;
			else if (line >= LineCount)
				return CharacterCountVisible;

			var startCharIdx = Lines[line].startCharIdx;
			var endCharIdx = GetLineEndPosition(line);
			for (var i = startCharIdx; i < endCharIdx; i++)
			{
				if (i >= CharacterCountVisible)
				{
					break;
				}

				var c = Characters[i];

				var charPos = c.cursorPos / _scaleFactor;
				var charWidth = c.charWidth + _charSpacing;

				// The first character whose right edge plus spacing reaches pos.x wins, so a point
				// in a character's right half still maps to that character.
				if (charPos.x + charWidth / _scaleFactor >= pos.x)
					return i;
			}

			return endCharIdx;
		}

		public bool IsOverlayText(Vector2 pos)
		{
			if (LineCount == 0)
				return false;

			int line = GetCharacterLineFromPosition(pos);

			if (line < 0)
				return false;

			if (line >= LineCount)
				return false;

			var startCharIdx = Lines[line].startCharIdx;
			var endCharIdx = GetLineEndPosition(line);

			for (var i = startCharIdx; i < endCharIdx; i++)
			{
				if (i >= CharacterCountVisible)
				{
					break;
				}

				var c = Characters[i];

				var charPos = c.cursorPos / _scaleFactor;
				var charWidth = c.charWidth + _charSpacing;

				// Unlike GetCharacterIndexFromPosition, the point must also lie at or right of the
				// character's left edge.
				if (charPos.x <= pos.x && charPos.x + charWidth / _scaleFactor >= pos.x)
					return true;
			}

			return false;
		}

		public int GetCaretPosition(Vector2 pos)
		{
			// Excludes the terminal character; when it is the only one there is no caret position.
			var total = CharacterCount - 1;

			if (total == 0)
				return -1;

			var index = GetCharacterIndexFromPosition(pos);

			// With four characters plus the terminal one, any index of 4 or more becomes 3.
			if (index >= total)
				index = total - 1;

			return index;
		}

		public int GetLineStartPosition(int line)
		{
			line = Mathf.Clamp(line, 0, Lines.Count - 1);
			return Lines[line].startCharIdx;
		}

		public int GetLineEndPosition(int line)
		{
			line = Mathf.Max(line, 0);
			// A line ends one before the next line's start; the last line ends at
			// CharacterCountVisible.
			if (line + 1 < Lines.Count)
				return Lines[line + 1].startCharIdx - 1;

			return CharacterCountVisible;
		}

		private void PopulateRectExtents(ITpc generator)
		{
			RectExtents = generator.RectExtents;
		}

		private void PopulateCharacters(IList<Character> chars, ref TextPopulatorSettings settings)
		{
			Characters.Clear();
			for (int i = 0; i < chars.Count; i++)
			{
				var tc = chars[i];

				var rect = tc.RectExtents;
				// cursorPos is the top-left corner of the laid-out rect.
				var newChar = new UICharacter
				{
					idx = tc.Idx,
					charWidth = rect.width,
					cursorPos = new Vector2(rect.xMin, rect.yMax),
				};

				Characters.Add(newChar);

				if (!tc.Placeholder.Valid)
					continue;

				var genExtents = settings.GenerationExtents;
				var pivot = settings.Pivot;
				var offsetPos = Vector2.zero;
				// Placeholder rects are reported unscaled and shifted by the pivot: extents (200,
				// 100) with pivot (0.5, 0.5) give an offset of (100, -50).
				offsetPos.x = Mathf.LerpUnclamped(0, genExtents.x, pivot.x);
				offsetPos.y = Mathf.LerpUnclamped(-genExtents.y, 0, pivot.y);

				offsetPos.x = Mathf.Round(offsetPos.x);
				offsetPos.y = Mathf.Round(offsetPos.y);

				var size = tc.RectExtents.size / settings.ScaleFactor;
				var pos = tc.RectExtents.position / settings.ScaleFactor + offsetPos;
				var rc = new Rect(pos, size);

				settings.VirtualCharsNotify?.CharRectChanged(tc.Placeholder.Data, rc);
			}
		}

		private void PopulateLines(ITpc generator)
		{
			Lines.Clear();
			var charLines = generator.Lines;
			for (int i = 0; i < charLines.Count; i++)
			{
				var tl = charLines[i];
				var gl = tl.RectExtents;
				var newTLine = new UILine
				{
					height = Mathf.RoundToInt(gl.height),
					topY = gl.yMax,
					startCharIdx = tl.StartCharIdx,
					rect = gl,
				};

				Lines.Add(newTLine);
			}
		}

		private void PopulateVertex(IList<Character> characters,ref TextPopulatorSettings settings)
		{
			// BeforePopulate and AfterPopulate bracket the whole pass, and only vertex sets with a
			// non-zero size are copied out between them.
			var rpls = _rplGetter.GetRpl(settings.TpcMode);

			rpls.BeforePopulate();

			var rcUi = GetUISpaceRect(ref settings);

			for (int i = 0; i < characters.Count; i++)
			{
				var cur = characters[i];

				// With Clip on, characters whose rect misses the visible area are skipped; passing
				// true to Overlaps also accepts inverted rects.
				if (settings.Clip && !rcUi.Overlaps(cur.RectExtents, true))
					continue;
				// The first character is passed as its own predecessor, so GetHorzXMin and
				// GetVertYMax fall back to its own edges; later ones get their list neighbour even
				// when that neighbour was clipped.
				if (i == 0)
					rpls.PopulateMesh(ref cur,ref cur,ref settings);
				else
				{
					var pre = characters[i - 1];
					rpls.PopulateMesh(ref pre,ref cur,ref settings);
				}
			}

			Verts.Clear();
			for (var i = 0; i < rpls.Count(); i++)
			{
				var rpl = rpls.Get(i);
				for (int j = 0; j < rpl.Vertexs.Count; j++)
				{
					var vs = rpl.Vertexs[j];
					if (vs.Vertexs.size > 0)
						Verts.Add(vs);
				}
			}

			rpls.AfterPopulate();
		}

		/// <summary>
		/// Gives the visible area in scaled units, placed by the pivot: extents (200, 100), scale 2
		/// and pivot (0.5, 0.5) give a rect at (-200, -100) of size (400, 200).
		/// </summary>
		private static Rect GetUISpaceRect(ref TextPopulatorSettings settings)
		{
			var genExtents = settings.GenerationExtents * settings.ScaleFactor;
			var pivot = settings.Pivot;
			var offsetX = Mathf.Lerp(0, -genExtents.x, pivot.x);
			var offsetY = Mathf.Lerp(0, -genExtents.y, pivot.y);

			offsetX = Mathf.Round(offsetX);
			offsetY = Mathf.Round(offsetY);

			var xMax = genExtents.x;
			var yMax = genExtents.y;

			xMax = Mathf.Round(xMax);
			yMax = Mathf.Round(yMax);

			return new Rect(new Vector2(offsetX, offsetY), new Vector2(xMax, yMax));
		}

	}
}
