/*
 * Plays an animated GIF on the Image of the same GameObject. SetGifPath reads the file's bytes
 * through FileUtil, turns them into a frame list with GifProtocol and calls PlayGif. PlayGif
 * resets the clock and clears the stop flag. After that, each Update picks the frame from elapsed
 * time multiplied by Fps. StopGif and the end of a non-looping run set the stop flag and disable
 * the component, which halts Update. OnEnable resolves the Image, so sprites are only assigned
 * after the component has been enabled once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    [DisallowMultipleComponent]
    public class ImageExtendGifPlayer : MonoBehaviour
    {
        private Image mImage;

        private float _fps = 24;

        public float Fps
        {
            get { return _fps; }
            set { _fps = value; }
        }

        private bool _loop = true; //是否循环

        public bool Loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        private string _path;

        public void SetGifPath(string path)
        {
            if(string.IsNullOrEmpty(path))
                return;
            // The comparison ignores case, so a path that differs only in letter case keeps the
            // string already stored.
            if(!string.Equals(_path,path,StringComparison.OrdinalIgnoreCase))
                _path = path;
            

            Resources.UnloadUnusedAssets();

            if (path.StartsWith("http") == false)
            {
                if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
                    _path = "file:///" + _path;
            }
            byte[] data = FileUtil.GetBytes(_path);
            // On unreadable data the earlier frames and playback state stay as they were.
            if (data == null)
                return;

            _mFrames = GifProtocol.GetFrames(data, _path);
            PlayGif();
        }


        private List<UnityFrame> _mFrames;

        private float _time;

        private bool _mStop = true;
        private int _mFrameIndex = 0;
            

        void Update()
        {
                    Play();  
        } 
            
        private void Play()
        {
            // Only the index resets here; _time keeps counting from where it was until PlayGif or
            // Clear resets it.
            if (_mStop) _mFrameIndex = 0;
            else
            {
                _time += Time.deltaTime;
                // Example: 0.5 s elapsed at 24 fps with 10 frames gives (int)12 % 10 = 2. Without
                // Loop the index stays at the last frame once the time has passed it.
                _mFrameIndex = Loop ? (int)(_time * Fps) % _mFrames.Count : Mathf.Min((int)(_time * Fps), _mFrames.Count - 1);
                if (mImage)
                    mImage.sprite = _mFrames[_mFrameIndex].Sprite;
                // The index is recomputed from _time on every Update, so this increment only feeds
                // the end check below.
                _mFrameIndex++;
                      //如果不设置循环 
                if (Loop == false)
                {
                    // Example: with 10 frames at 24 fps, once _time reaches 9/24 ≈ 0.375 s the
                    // index is 9, the increment makes it 10, and StopGif runs.
                    if (_mFrameIndex == _mFrames.Count)
                    {
                        StopGif();
                    }
                }
            }
        }

        void OnEnable()
        {
            mImage = GetComponent<Image>();
            // mImage is fetched before this check, so it is set even when no frames are loaded
            // yet.
            if (_mFrames == null || _mFrames.Count <= 0)
                return;
            _mStop = false;
        }

        public  void PlayGif()
        {
            // Setting enabled to true triggers OnEnable when the component was disabled, which is
            // where mImage gets resolved.
            enabled = true;
            if (_mFrames == null || _mFrames.Count <= 0)
            {
                StopGif();
                return;
            }
            _time = 0;
            _mStop = false;
        }

        public void Clear()
        {
            // Clear leaves _mStop untouched, so a running GIF restarts from frame zero on the next
            // Update.
            if (_mFrames == null || mImage == null)
                return;
            _mFrameIndex = 0;
            _time = 0;
            mImage.sprite = null;
        }

        public void StopGif()
        {
            _mStop = true;
            enabled= false;
        }

        void OnDisable()
        {
            _mStop = true;
      
        }
    }
}
