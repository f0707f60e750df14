/*
 * An IPagination whose properties only store values and whose Enter, Exit and page-change methods
 * have empty bodies. Any calls made on it leave the scene and the stored values unchanged.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    internal class NonePagination : IPagination
    {
        public Pagination.LayoutMode Layout { get; set; }
        public int Amount { get; set; }
        public int DisplayAmount { get; set; }
        public int Cur { get; set; }
        public Vector2 CellSize { get; set; }
        public float Spacing { get; set; }
        public Sprite OnSprite { get; set; }
        public Font Font { get; set; }
        public FontStyle FontStyle { get; set; }
        public int FontSize { get; set; }
        public Color FontColor { get; set; }
        public Sprite OffSprite { get; set; }

        /// <summary>
        /// The owner is ignored, and nothing is created or attached to it.
        /// </summary>
        public void Enter(GameObject owner)
        {
        }

        public void Exit()
        {
        }

        public void ToPrePage()
        {
        }

        public void ToNxtPage()
        {
        }
    }
}
