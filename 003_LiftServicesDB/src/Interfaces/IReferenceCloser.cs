/*
 * Contract for objects that offer a single ObjToRef step taking no arguments.
 */
namespace LiftServicesDB.Interfaces
{
    public interface IReferenceCloser
    {
        void ObjToRef();
    }
}
