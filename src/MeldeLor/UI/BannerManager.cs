using System;
using System.Collections.Generic;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Drives a carousel: copies of the item template sit in a row along the view's axis, the
    /// middle one showing the current data item and the others its neighbours, wrapping around the
    /// data. A move glides over the view's LerpDuration; while the view loops, the next item comes
    /// in every LoopStep seconds.
    /// </summary>
    public class BannerManager<T>
    {
        /// <summary>
        /// Raised with the data index the loop or a seek moves to.
        /// </summary>
        public Action<int> OnLoopAction;

        private readonly BannerView _view;
        private readonly ItemBase<T> _template;
        private readonly List<ItemBase<T>> _items = new List<ItemBase<T>>();
        private List<T> _data = new List<T>();

        /// <summary>
        /// The data index at the centre, in between two indexes while gliding.
        /// </summary>
        private float _position;
        private float _from;
        private int _target;
        private float _lerpTime;
        private float _loopTime;

        public BannerManager(BannerView view, ItemBase<T> template)
        {
            _view = view;
            _template = template;
        }

        /// <summary>
        /// Replaces the copies with itemCount new ones and keeps the current item at the centre.
        /// The template itself is hidden.
        /// </summary>
        public void Init(int itemCount, List<T> data)
        {
            _data = data;
            foreach (var item in _items)
                UnityEngine.Object.DestroyImmediate(item.gameObject);
            _items.Clear();

            _template.gameObject.SetActive(false);
            for (int i = 0; i < itemCount; i++)
            {
                var item = UnityEngine.Object.Instantiate(_template, _view.transform);
                item.gameObject.SetActive(true);
                item.OnInit();
                _items.Add(item);
            }

            _target = Wrap(_target);
            _position = _target;
            _loopTime = 0f;
            Layout();
        }

        /// <summary>
        /// Called every frame: glides towards the target, or when the view loops, starts the move
        /// to the next item once the current one has stayed LoopStep seconds.
        /// </summary>
        public void LoopBanner()
        {
            if (_position != _target)
            {
                _lerpTime += Time.deltaTime;
                float t = _view.LerpDuration > 0f ? _lerpTime / _view.LerpDuration : 1f;
                _position = Mathf.Lerp(_from, _target, t);
                if (t >= 1f)
                    _position = _target = Wrap(_target);
                Layout();
                return;
            }

            if (!_view.Loop || _data.Count < 2)
                return;
            _loopTime += Time.deltaTime;
            if (_loopTime < _view.LoopStep)
                return;
            MoveTo(_target + 1);
            OnLoopAction?.Invoke(Wrap(_target));
        }

        public void SeekToTargetItem(int index)
        {
            // OnLoopAction may come back here with the index already being moved to.
            if (_data.Count == 0 || Wrap(index) == Wrap(_target))
                return;
            MoveTo(Wrap(index));
            OnLoopAction?.Invoke(_target);
        }

        private void MoveTo(int target)
        {
            _from = _position;
            _target = target;
            _lerpTime = 0f;
            _loopTime = 0f;
        }

        private int Wrap(int index)
        {
            int count = _data.Count;
            return count == 0 ? 0 : (index % count + count) % count;
        }

        private void Layout()
        {
            int half = _items.Count / 2;
            int first = Mathf.FloorToInt(_position);
            float fraction = _position - first;
            Vector2 size = ((RectTransform)_template.transform).rect.size;
            bool hasData = _data.Count > 0;
            for (int i = 0; i < _items.Count; i++)
            {
                float offset = i - half - fraction;
                ((RectTransform)_items[i].transform).anchoredPosition = _view.Axis == AxisType.Horizontal
                    ? new Vector2(offset * (size.x + _view.ItemOffset), 0f)
                    : new Vector2(0f, -offset * (size.y + _view.ItemOffset));
                _items[i].UpdateView(hasData ? _data[Wrap(first + i - half)] : default(T), hasData);
            }
        }
    }
}
