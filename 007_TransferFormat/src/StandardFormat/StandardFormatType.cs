/*
 * Lists the formattable settings: font, size, colors, background image and line spacing.
 */
namespace TransferFormat.StandardFormat
{
    public enum StandardFormatType
    {
        Font,
        FontSize,
        FontColor,
        LineColor,
        ScrollbarColor,
        DropTargetElementColor,
        BackgroundImage,
        LineSpacing
    }
}
