/*
 * Product types, print or online, with None as the default 0.
 */
namespace LiftServicesDB.Util
{
    public enum ProductTypeEnum
    {
        None = 0,
        PrintProduct = 1,
        OnlineProduct = 2
    }
}
