/*
 * Move directions Top, Up, Down and Bottom, numbered 1 to 4, with None as the default 0.
 */
namespace LiftServicesDB.Util
{
    public enum MoveType
    {
        None = 0,
        Top,
        Up,
        Down,
        Bottom
    }
}
