/*
 * Lists the arrow head styles: none, default or filled.
 */
namespace TransferFormat.AutoForm
{
    public enum ArrowHeadType
    {
        None,
        Default,
        Filled
    }
}
