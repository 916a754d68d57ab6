/*
 * Serializable holder of a nullable Id and Year, both null until set, with a ToString for display
 * and the default reference hash.
 */
using System;
using System.Text;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;

namespace LiftServicesDB.Profile
{
    [Serializable]
    public class BusinessYearProfile
    {
        public BusinessYearProfile()
        {
        }
        private Nullable<int> m_iId;

        public Nullable<int> Id
        {
            get { return m_iId; }
            set { m_iId = value; }
        }
        private Nullable<int> m_iYear;

        public Nullable<int> Year
        {
            get { return m_iYear; } 
            set { m_iYear = value; }
        }

        /// <summary>
        /// Writes only Year, as one line built by ObjectServices.GetParamsString; Id is left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder oBuilder = new StringBuilder();
            oBuilder.AppendLine(ObjectServices.GetParamsString("Year", m_iYear));
            return oBuilder.ToString();
        }

        /// <summary>
        /// Delegates to object.GetHashCode, so the hash follows reference identity and not the Id
        /// or Year values.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
