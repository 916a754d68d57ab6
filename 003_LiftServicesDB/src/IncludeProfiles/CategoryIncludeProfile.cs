/*
 * Holds three serializable boolean switches; a new instance has every switch false until a caller
 * sets it.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
    [Serializable()]
    public class CategoryIncludeProfile
    {
        public CategoryIncludeProfile() { }

        #region getters and setters

        public bool IncludeParent { get; set; }

        public bool IncludeChildren { get; set; }

        public bool IncludeChildrenChildren { get; set; }
        #endregion
    }
}
