// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        private float _xMin;
        private float _yMin;
        private float _width;
        private float _height;

        public Rect(float x, float y, float width, float height)
        {
            _xMin = x;
            _yMin = y;
            _width = width;
            _height = height;
        }

        public Rect(Vector2 position, Vector2 size)
        {
            _xMin = position.x;
            _yMin = position.y;
            _width = size.x;
            _height = size.y;
        }

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        public float x
        {
            get => _xMin;
            set => _xMin = value;
        }

        public float y
        {
            get => _yMin;
            set => _yMin = value;
        }

        public float width
        {
            get => _width;
            set => _width = value;
        }

        public float height
        {
            get => _height;
            set => _height = value;
        }

        public Vector2 position
        {
            get => new Vector2(_xMin, _yMin);
            set
            {
                _xMin = value.x;
                _yMin = value.y;
            }
        }

        public Vector2 size
        {
            get => new Vector2(_width, _height);
            set
            {
                _width = value.x;
                _height = value.y;
            }
        }

        public Vector2 center => new Vector2(_xMin + _width / 2f, _yMin + _height / 2f);
        public Vector2 min => new Vector2(xMin, yMin);
        public Vector2 max => new Vector2(xMax, yMax);

        public float xMin
        {
            get => _xMin;
            set
            {
                float oldMax = xMax;
                _xMin = value;
                _width = oldMax - _xMin;
            }
        }

        public float yMin
        {
            get => _yMin;
            set
            {
                float oldMax = yMax;
                _yMin = value;
                _height = oldMax - _yMin;
            }
        }

        public float xMax
        {
            get => _xMin + _width;
            set => _width = value - _xMin;
        }

        public float yMax
        {
            get => _yMin + _height;
            set => _height = value - _yMin;
        }

        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }

        public bool Overlaps(Rect other, bool allowInverse)
        {
            Rect self = this;
            if (allowInverse)
            {
                self = Normalized(self);
                other = Normalized(other);
            }
            return self.Overlaps(other);
        }

        private static Rect Normalized(Rect r)
        {
            if (r._width < 0f)
            {
                r._xMin += r._width;
                r._width = -r._width;
            }
            if (r._height < 0f)
            {
                r._yMin += r._height;
                r._height = -r._height;
            }
            return r;
        }

        public static bool operator ==(Rect a, Rect b)
        {
            return a._xMin == b._xMin && a._yMin == b._yMin && a._width == b._width && a._height == b._height;
        }

        public static bool operator !=(Rect a, Rect b) => !(a == b);

        public bool Equals(Rect other) => this == other;
        public override bool Equals(object other) => other is Rect r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(_xMin, _yMin, _width, _height);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }
}
