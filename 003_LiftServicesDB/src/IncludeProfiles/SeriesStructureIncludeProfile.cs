/*
 * Serializable holder of three flags that choose whether the parent, the children and the
 * children's children are included; the class holds no logic.
 */
using System;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.IncludeProfiles
{
    [Serializable]
    public class SeriesStructureIncludeProfile
    {

        public SeriesStructureIncludeProfile()
        {
        }

        public bool IncludeParent
        { get; set; }

        public bool IncludeChildren
        { get; set; }

        public bool IncludeChildrenChildren
        { get; set; }
    }
}
