using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MeldeLor.UI.ImageCollection
{
    public class ImageCollection : MonoBehaviour, IImageCollection
    {
        private Image _image;
        private Button _nextBtn;
        private Button _previousBtn;

        /// <summary>
        /// Keys act as positions. Paging assumes keys 0..Count-1 with no gaps, which bulk adds and
        /// removals keep. Adding a key that already exists throws.
        /// </summary>
        internal  Dictionary<int, string> PathDic { get; set; } = new Dictionary<int, string>();
        private int _currentIndex = 0;
        /// <summary>
        /// The last sprite made from a file; the next one made releases it and its texture.
        /// </summary>
        private Sprite _sprite;
        /// <summary>
        /// Set when the shown image is removed: it then stands between the keys _currentIndex - 1
        /// and _currentIndex.
        /// </summary>
        private bool _shownRemoved;

        void Awake()
        {
            _image = GetComponent<Image>();
            
            _image.type = Image.Type.Simple;

            _nextBtn = transform.Find("next").GetComponent<Button>();
            _previousBtn = transform.Find("forward").GetComponent<Button>();

            _nextBtn.onClick.AddListener(NextImage);
            _previousBtn.onClick.AddListener(PreviousImage);

            SetPreserveAsepct(true);
        }

        /// <summary> 设置是否跟随长宽比 </summary>
        public void SetPreserveAsepct(bool isAspect)
        {
            _image.preserveAspect = isAspect;
        }

        /// <summary> 添加图片 </summary>
        public void AddImage(int index, string guid)
        {
            PathDic.Add(index, guid);
            SetCoverImage();
        }

        private void SetCoverImage()
        {
            string coverPath;
            // A cover is set only when nothing is shown yet, and always from key 0.
            if (_image.sprite == null && PathDic.TryGetValue(0, out coverPath) && !string.IsNullOrEmpty(coverPath))
                _image.sprite = CreateSprite(coverPath);
        }

        /// <summary> 批量添加图片 </summary>
        public void AddImages(List<string> pathes)
        {
            for (int i = 0; i < pathes.Count; i++)
            {
                // Keys continue after the images already present.
                PathDic.Add(PathDic.Count, pathes[i]);
            }
            SetCoverImage();
        }

        /// <summary> 移除指定的图片 </summary>
        public void RemoveImage(int index)
        {
            // The later images move down a key, so no gap is left; the shown sprite is left as
            // it is, and the index follows its image when that moves. Once the shown image is
            // removed, the image that takes its key is the next one.
            PathDic.Remove(index);
            for (int i = index + 1; PathDic.ContainsKey(i); i++)
            {
                PathDic[i - 1] = PathDic[i];
                PathDic.Remove(i);
            }
            if (index < _currentIndex)
                _currentIndex--;
            else if (index == _currentIndex)
                _shownRemoved = true;
        }

        /// <summary> 清除所有的图片 </summary>
        public void ClearAllImage()
        {
            PathDic.Clear();
            _currentIndex = 0;
            _shownRemoved = false;
            _image.sprite = null;
        }

        /// <summary> 下一张图片 </summary>
        private void NextImage()
        {
            if (_shownRemoved && _currentIndex < PathDic.Count)
            {
                _shownRemoved = false;
                _image.sprite = CreateSprite(PathDic[_currentIndex]);
            }
            // Stops at the last index and does not wrap around.
            else if ((PathDic.Count > 0) && (_currentIndex < PathDic.Count - 1))
            {
                _currentIndex++;
                _image.sprite = CreateSprite(PathDic[_currentIndex]);
            }
        }

        /// <summary> 上一张图片 </summary>
        private void PreviousImage()
        {
            if (PathDic.Count>0&&(_currentIndex>0))
            {
                _shownRemoved = false;
                _currentIndex--;
                _image.sprite = CreateSprite(PathDic[_currentIndex]);
            }
        }

        private Sprite CreateSprite(string path)
        {
            if (_sprite != null)
            {
                Destroy(_sprite.texture);
                Destroy(_sprite);
            }
            if (string.IsNullOrEmpty(path)) return null;
            
            byte[] bytes = null;
            try
            {
                bytes = File.ReadAllBytes(path);
            }catch 
            {
                return null;
            }
            
            // LoadImage resizes the 1x1 texture to the image's own size, so the sprite's Rect is
            // read afterwards.
            Texture2D tempTexture = new Texture2D(1, 1);
            if (!tempTexture.LoadImage(bytes))
            {
                Destroy(tempTexture);
                return null;
            }

            _sprite = Sprite.Create(tempTexture,new Rect(0, 0, tempTexture.width, tempTexture.height),new Vector2(.5f,.5f));
            return _sprite;
        }
    }
}
