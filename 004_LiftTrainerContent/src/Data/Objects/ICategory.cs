/*
 * Minimal contract for a category, exposing only a read-only name.
 */
namespace LiftTrainerContent.Data.Objects
{
    public interface ICategory
    {
        string Name { get; }
    }
}
