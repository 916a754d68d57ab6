/*
 * Contract that requires an Equals overload comparing against another ISelectableItem.
 */
namespace LiftServicesDB.Interfaces
{
    public interface ISelectableItem
    {
        bool Equals(ISelectableItem oCompare);
    }
}
