/*
 * Holds one vertex of a line graphic. Setting a different position marks the owning LineGraphic
 * dirty so its mesh and rect are rebuilt; assigning an equal value does nothing.
 */
using System;
using UnityEngine;

namespace MeldeLor.UI
{
    [Serializable]
    public class LinePoint
    {
        [SerializeField] private Vector2 _point;

        public LineGraphic Line { get; }
        public Vector2 Point
        {
            get => _point;
            set
            {
                if (_point == value) return;
                _point = value;

                if (Line != null) Line.SetAllDirty();
            }
        }

        public LinePoint(LineGraphic lineGraphic, Vector2 point)
        {
            if (lineGraphic == null) throw new ArgumentNullException(nameof(lineGraphic));
            Line = lineGraphic;
            _point = point;
        }
    }
}
