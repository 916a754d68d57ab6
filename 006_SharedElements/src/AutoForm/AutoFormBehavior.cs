/*
 * Lists five values: None plus the line, arrow, rectangle and ellipse shape kinds.
 */
namespace SharedElements.AutoForm
{
    public enum AutoFormBehavior
    {
        None,

        Line,

        Arrow,

        Rect,

        Ellipse
    }
}
