using System.Collections.Generic;
using System.Text;
using LiftServicesDB.Util;

namespace LiftServicesDB.Profile
{
    /// <summary>
    /// Profile of a learning plan
    /// </summary>
    public class LearningPlanProfile
    {
        private List<int> m_oStatusList;
        private int m_iId;
        private bool m_bUseIdProfile;
        private bool m_bUseStatusProfile;
        /// <summary>
        /// CourseId defaults to -1, while Id defaults to 0 and both flags default to false.
        /// </summary>
        private int m_iCourseId = -1;
        private string m_strName;

        /// <summary>
        /// StatusList stays null, and neither search flag is set.
        /// </summary>
        public LearningPlanProfile()
        {
        }

        public LearningPlanProfile(int iId)
        {
            // Setting the id also switches on the id search, so this profile searches by Id
            // without further setup.
            Id = iId;
            UseIdProfile = true;
        }

        /// <summary>
        /// a list of possible status'
        /// </summary>
        public List<int> StatusList
        {
            get { return m_oStatusList; }
            set { m_oStatusList = value; }
        }

        /// <summary>
        /// Learning plan id
        /// </summary>
        public int Id
        {
            get { return m_iId; }
            set { m_iId = value; }
        }

        /// <summary>
        /// Course id
        /// </summary>
        public int CourseId
        {
            get { return m_iCourseId; }
            set { m_iCourseId = value; }
        }

        /// <summary>
        /// true if learning plan should be searched by status profile
        /// </summary>
        public bool UseStatusProfile
        {
            get { return m_bUseStatusProfile; }
            set { m_bUseStatusProfile = value; }
        }

        /// <summary>
        /// true if learning plan should be searched by id profile
        /// </summary>
        public bool UseIdProfile
        {
            get { return m_bUseIdProfile; }
            set { m_bUseIdProfile = value; }
        }

        /// <summary>
        /// Learning plan name
        /// </summary>
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        #region Hash

        /// <summary>
        /// Returns parameters and values as string
        /// </summary>
        /// <returns>Returns parameters and values as string</returns>
        public override string ToString()
        {
            // Writes StatusList, Id, the two flags and Name, one per line. CourseId is not part of
            // this text.
            var hash = new StringBuilder();
            hash.AppendLine(ObjectServices.GetParamsString("StatusList", StatusList));
            hash.AppendLine(ObjectServices.GetParamsString("Id", Id));
            hash.AppendLine(ObjectServices.GetParamsString("UseStatusProfile", UseStatusProfile));
            hash.AppendLine(ObjectServices.GetParamsString("UseIdProfile", UseIdProfile));
            hash.AppendLine(ObjectServices.GetParamsString("Name", Name));
            return hash.ToString();
        }


        /// <summary>
        /// Returns hashcode
        /// </summary>
        /// <returns>Returns hashcode</returns>
        public override int GetHashCode()
        {
            // Equals is not overridden either, so both equality and hash code are based on the
            // instance, not on the field values.
            return base.GetHashCode();
        }

        #endregion
    }
}
