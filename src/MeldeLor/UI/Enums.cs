/*
 * Declares the enumerations that the UI controls share for layout, direction, message box choices,
 * styles and states. No member carries an explicit value, so each one's number is its place in its
 * list, starting at zero.
 */
using System;

namespace MeldeLor.UI
{
    public enum ImageType
    {
        StaticImage,
        Sequence,
        Gif
    }

    public enum LayoutType
    {
        HorizontalRight,
        VerticalRight
    }

    public enum LineJoinType
    {
        Miter,
        Bevel
    }

    public enum LoopDirection
    {
        Forward,
        Reverse
    }

    /// <summary>
    /// MB_OK is 0 and MB_RETRYCANCEL is 5, because the values come from list position.
    /// </summary>
    public enum MessageBoxDefaultType
    {
        MB_OK,
        MB_OKCANCEL,
        MB_ABORTRETRYIGNORE,
        MB_YESNOCANCEL,
        MB_YESNO,
        MB_RETRYCANCEL
    }

    /// <summary>
    /// MB_DEFAULT is 0. Inserting a member ahead of another shifts the number of every member after
    /// it.
    /// </summary>
    public enum MessageBoxIcon
    {
        MB_DEFAULT,
        MB_ICONHAND,
        MB_ICONQUESTION,
        MB_ICONEXCLAMATION,
        MB_ICONASTERISK,
        MB_USERICON,
        MB_ICONWARNING,
        MB_ICONERROR,
        MB_ICONINFORMATION,
        MB_ICONSTOP
    }

    public enum MessageBoxValue
    {
        IDNONE,
        IDCLOSE,
        IDOK,
        IDCANCEL,
        IDABORT,
        IDRETRY,
        IDIGNORE,
        IDYES,
        IDNO
    }

    /// <summary>
    /// Backed by a byte rather than an int, so every value fits in one byte.
    /// </summary>
    public enum MoveDirection : byte
    {
        LeftToRight,
        RightToLeft,
        UpToDown,
        DownToUp
    }

    public enum NodeTypeEnum
    {
        Circle,
        Rectangle
    }

    /// <summary>
    /// Unity saves an enum field as its number, so reordering these members changes what saved data
    /// reads back as.
    /// </summary>
    [Serializable]
    public enum OptionSizeType
    {
        Constant,
        FitOptionContext,
        FitContainerSize
    }

    public enum PopoverStyle
    {
        Default,
        WithIconAndButton
    }

    public enum PositionType
    {
        Top,
        Bottom,
        Left,
        Right
    }

    public enum RecordStyle
    {
        Full,
        Base,
        WithoutRule,
        Simply
    }

    public enum ScrollGridViewType
    {
        Auto,
        Manual
    }

    public enum ScrollbarDirection
    {
        Horizontal,
        Vertical
    }

    public enum ScrollbarStyleType
    {
        Normal,
        Button
    }

    public enum ShowEnum
    {
        Hide,
        ShowExtremum,
        ShowAll
    }

    public enum SliderStyle
    {
        Normal,
        CircleNode,
        RectangleNode
    }

    /// <summary>
    /// Internal, so only code in this assembly can name it, unlike the public SliderStyle above.
    /// </summary>
    internal enum SliderStyleEnum
    {
        Normal,
        Node
    }

    [Serializable]
    public enum SlidingInputValueType
    {
        Int,
        Float
    }

    public enum StyleMode
    {
        Liner,
        Ring
    }

    public enum TabControlAlign
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public enum TranstionStaus
    {
        Normal,
        Selected,
        HightLight,
        Pressed,
        Disabled
    }

    /// <summary>
    /// Its name matches System.ValueType, and code in this namespace finds this enum first.
    /// </summary>
    public enum ValueType
    {
        Int,
        Float
    }

    [Serializable]
    public enum VerticalPosition
    {
        Left,
        Right
    }

    public enum VerticalVisibleType
    {
        Show,
        Auto,
        Hide
    }

    public enum WindowStausWhenBack
    {
        None,
        Destory,
        Hide
    }

    public enum eDirection
    {
        Horizontal,
        Vertical
    }
}
