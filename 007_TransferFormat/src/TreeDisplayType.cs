/*
 * Lists tree display kinds: none, category tree or series tree.
 */
namespace TransferFormat
{
    public enum TreeDisplayType
    {
        None,
        CategorieTree,
        SeriesTree
    }
}
