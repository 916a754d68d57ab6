/*
 * Sales participation roles. Both is 3, which is the sum of Author 1 and Originator 2.
 */
namespace LiftServicesDB.Util
{
    public enum SalesParticipationType
    {
        Undefined = 0,
        Author = 1,
        Originator = 2,
        Both = 3
    }
}
