// Stand-in for Unity's UI (uGUI): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner
        {
            UpperLeft = 0,
            UpperRight = 1,
            LowerLeft = 2,
            LowerRight = 3
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        [SerializeField] private Corner _startCorner = Corner.UpperLeft;
        [SerializeField] private Axis _startAxis = Axis.Horizontal;
        [SerializeField] private Vector2 _cellSize = new Vector2(100, 100);
        [SerializeField] private Vector2 _spacing = new Vector2(0, 0);
        [SerializeField] private Constraint _constraint = Constraint.Flexible;
        [SerializeField] private int _constraintCount = 2;

        /// <summary>
        /// All setters here only store the value; Unity's also mark the layout dirty.
        /// </summary>
        public Corner startCorner { get => _startCorner; set => _startCorner = value; }
        public Axis startAxis { get => _startAxis; set => _startAxis = value; }
        public Vector2 cellSize { get => _cellSize; set => _cellSize = value; }
        public Vector2 spacing { get => _spacing; set => _spacing = value; }
        public Constraint constraint { get => _constraint; set => _constraint = value; }
        public int constraintCount { get => _constraintCount; set => _constraintCount = Math.Max(1, value); }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            int n = rectChildren.Count;
            int minColumns;
            int preferredColumns;
            if (_constraint == Constraint.FixedColumnCount)
            {
                minColumns = preferredColumns = _constraintCount;
            }
            else if (_constraint == Constraint.FixedRowCount)
            {
                minColumns = preferredColumns = CeilDiv(n, _constraintCount);
            }
            else
            {
                minColumns = 1;
                preferredColumns = (int)Math.Ceiling(Math.Sqrt(n));
            }
            float pad = padding.horizontal;
            float min = pad + Span(minColumns, _cellSize.x, _spacing.x);
            float preferred = pad + Span(preferredColumns, _cellSize.x, _spacing.x);
            // Flexible size is 0 here; Unity's GridLayoutGroup passes -1 on both axes.
            SetLayoutInputForAxis(min, Math.Max(min, preferred), 0, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            CollectChildren();
            int n = rectChildren.Count;
            int rows;
            if (_constraint == Constraint.FixedColumnCount)
            {
                rows = CeilDiv(n, _constraintCount);
            }
            else if (_constraint == Constraint.FixedRowCount)
            {
                // With few children this gives fewer rows than the constraint: 3 children with a
                // count of 5 give ceil(3 / ceil(3 / 5)) = 3 rows, while Unity's GridLayoutGroup
                // reserves the constraint count, 5 rows.
                rows = CeilDiv(n, CeilDiv(n, _constraintCount));
            }
            else
            {
                rows = CeilDiv(n, FitCount(SizeOf(rectTransform, 0), padding.horizontal, _cellSize.x, _spacing.x));
            }
            float size = padding.vertical + Span(rows, _cellSize.y, _spacing.y);
            SetLayoutInputForAxis(size, size, 0, 1);
        }

        // Widths (and x positions) now; the vertical step places both axes with the final height.
        public override void SetLayoutHorizontal()
        {
            SetCells(false);
        }

        public override void SetLayoutVertical()
        {
            SetCells(true);
        }

        private void SetCells(bool vertical)
        {
            List<RectTransform> children = new List<RectTransform>(rectChildren);
            int n = children.Count;
            if (n == 0) return;

            int cellCountX;
            int cellCountY;
            if (_constraint == Constraint.FixedColumnCount)
            {
                cellCountX = _constraintCount;
                cellCountY = CeilDiv(n, cellCountX);
            }
            else if (_constraint == Constraint.FixedRowCount)
            {
                cellCountY = _constraintCount;
                cellCountX = CeilDiv(n, cellCountY);
            }
            else
            {
                cellCountX = FitCount(SizeOf(rectTransform, 0), padding.horizontal, _cellSize.x, _spacing.x);
                cellCountY = FitCount(SizeOf(rectTransform, 1), padding.vertical, _cellSize.y, _spacing.y);
            }

            int cellsPerMainAxis;
            int actualCellCountX;
            int actualCellCountY;
            if (_startAxis == Axis.Horizontal)
            {
                cellsPerMainAxis = cellCountX;
                actualCellCountX = ClampInt(cellCountX, 1, n);
                actualCellCountY = ClampInt(cellCountY, 1, CeilDiv(n, cellsPerMainAxis));
            }
            else
            {
                cellsPerMainAxis = cellCountY;
                actualCellCountY = ClampInt(cellCountY, 1, n);
                actualCellCountX = ClampInt(cellCountX, 1, CeilDiv(n, cellsPerMainAxis));
            }

            float startX = GetStartOffset(0, Span(actualCellCountX, _cellSize.x, _spacing.x));
            float startY = GetStartOffset(1, Span(actualCellCountY, _cellSize.y, _spacing.y));
            int cornerX = (int)_startCorner % 2;
            int cornerY = (int)_startCorner / 2;

            for (int i = 0; i < n; i++)
            {
                int posX;
                int posY;
                if (_startAxis == Axis.Horizontal)
                {
                    posX = i % cellsPerMainAxis;
                    posY = i / cellsPerMainAxis;
                }
                else
                {
                    posX = i / cellsPerMainAxis;
                    posY = i % cellsPerMainAxis;
                }
                if (cornerX == 1) posX = actualCellCountX - 1 - posX;
                if (cornerY == 1) posY = actualCellCountY - 1 - posY;

                SetChildAlongAxis(children[i], 0, startX + (_cellSize.x + _spacing.x) * posX, _cellSize.x);
                if (vertical)
                {
                    SetChildAlongAxis(children[i], 1, startY + (_cellSize.y + _spacing.y) * posY, _cellSize.y);
                }
            }
        }

        private static float Span(int count, float cell, float spacing)
        {
            return count <= 0 ? 0 : count * cell + (count - 1) * spacing;
        }

        private static int CeilDiv(int n, int d)
        {
            if (d <= 0) return n;
            return (n + d - 1) / d;
        }

        // How many cells fit in the padded size (at least one).
        private static int FitCount(float size, float pad, float cell, float spacing)
        {
            if (cell + spacing <= 0) return int.MaxValue;
            int count = (int)Math.Floor((size - pad + spacing + 0.001f) / (cell + spacing));
            return Math.Max(1, count);
        }

        private static int ClampInt(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
    }
}
