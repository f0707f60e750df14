/*
 * Declares a pager's settings: layout, total and displayed page counts, current page, cell size,
 * write-only spacing, on and off sprites, and font. Enter takes an owner GameObject, while Exit
 * and the page steps take nothing.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public interface IPagination
	{
		Pagination.LayoutMode Layout { get; set; }

		int Amount { get; set; }

		int DisplayAmount { get; set; }

		int Cur { get; set; }

		Vector2 CellSize { get; set; }

		float Spacing { set; }

		Sprite OnSprite { get; set; }

		Sprite OffSprite { get; set; }

		Font Font { get; set; }

		FontStyle FontStyle { get; set; }

		int FontSize { get; set; }

		Color FontColor { get; set; }

		void Enter(GameObject owner);

		void Exit();

		void ToPrePage();

		void ToNxtPage();
	}
}
