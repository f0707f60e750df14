using UnityEngine;

namespace RichText.Core.Fnt
{
    /// <summary>
    /// Font.
    /// </summary>
    public interface IFont
    {
        /// <summary>
        /// 名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// unity字体
        /// </summary>
        Font UnityFont { get; }

        /// <summary>
        /// Gets or sets the scale factor.
        /// </summary>
        /// <value>The scale factor.</value>
        float ScaleFactor { get; set; }

        /// <summary>
        /// Determines whether this instance has character the specified ch size.
        /// </summary>
        /// <returns><c>true</c> if this instance has character the specified ch size; otherwise, <c>false</c>.</returns>
        /// <param name="ch">Ch.</param>
        /// <param name="size">Size.</param>
        bool HasCharacter(int ch, int size);

        /// <summary>
        /// Prepare the specified text and size.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="size">Size.</param>
        void Prepare(string text, int size);

        /// <summary>
        /// Prepare the specified ch and size.
        /// </summary>
        /// <param name="ch">Ch.</param>
        /// <param name="size">Size.</param>
        void Prepare(char ch, int size);

        /// <summary>
        /// Gets the size of the actual.
        /// </summary>
        /// <returns>The actual size.</returns>
        /// <param name="ch">Ch.</param>
        /// <param name="size">Size.</param>
        CharacterInfo GetCharInfo(char ch, int size);


        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <returns>The size.</returns>
        /// <param name="ch">Ch.</param>
        /// <param name="size">Size.</param>
        Vector2 GetSize(char ch, int size);

        /// <summary>
        /// Gets the baseline.
        /// </summary>
        /// <returns>The baseline.</returns>
        /// <param name="size">Size.</param>
        float GetBaseline(int size);

    }
}
