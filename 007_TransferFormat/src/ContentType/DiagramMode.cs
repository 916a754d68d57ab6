/*
 * Lists diagram drawing modes: points, line, vertical or horizontal bars.
 */
namespace TransferFormat.ContentType
{
    public enum DiagramMode
    {
        None,
        Point,
        Line,
        VerticalBar,
        HorizontalBar
    }
}
