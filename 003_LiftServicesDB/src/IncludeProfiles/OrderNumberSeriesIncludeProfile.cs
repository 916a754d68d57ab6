/*
 * Serializable flag object that tells a loader whether to include order numbers.
 */
namespace LiftServicesDB.IncludeProfiles
{
    using LiftServicesDB.EntityDataModel;

    [System.Serializable]
    public class OrderNumberSeriesIncludeProfile
    {
        public bool IncludeOrderNumbers { get; set; }
    }
}
