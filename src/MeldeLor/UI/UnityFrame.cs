/*
 * Holds one GIF frame: a sprite and its delay in seconds, both set only through the constructor.
 * Texture reads through Sprite, so a null sprite makes it throw.
 */
using UnityEngine;
namespace MeldeLor.UI
{
    public class UnityFrame
    {
        /// <summary>  
        /// 获取图片  
        /// </summary>  
        /// <returns>The sprite.</returns>  
        public Sprite Sprite { get; private set; }

        public Texture2D Texture
        {
            get { return Sprite.texture; }
        }

        /// <summary>  
        /// 帧的延迟时间，单位为秒 
        /// </summary>  
        public float DelaySecond { get; private set; }

        public UnityFrame(Sprite sprite, float delaySecond)
        {
            Sprite = sprite;
            DelaySecond = delaySecond;
        }
    }
}
