/*
 * Bundles an optional ID, a course, a student, a list of LearningPlanStatus values and a
 * UseStatusProfile flag into one serializable object. ToString turns these into a multi-line text
 * dump through ObjectServices.GetParamsString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;


namespace LiftServicesDB.Profile
{
    [Serializable()]
    public class ConcreteLearningPlanProfile
    {
        public int? ID
        {
            get { return m_iID; }
            set { m_iID = value; }
        }



        public List<LearningPlanStatus> StatusList
        {
            get { return m_oLearningPlanStatus; }
            set { m_oLearningPlanStatus = value; }
        }


        public bool UseStatusProfile
        {
            get { return m_bUseStatusProfile; }
            set { m_bUseStatusProfile = value; }
        }

        public Course Course
        {
            get { return m_oCourse; }
            set { m_oCourse = value; }
        }

        public UserExtension Student
        {
            get { return m_oStudent; }
            set { m_oStudent = value; }
        }



        /// <summary>
        /// Creates the list on first use, so StatusList can be null until a status is added or a
        /// list is assigned; a value already in the list is not added again.
        /// </summary>
        public void AddStatus(LearningPlanStatus oStatus)
        {
            if (m_oLearningPlanStatus == null)
            {
                m_oLearningPlanStatus = new List<LearningPlanStatus>();
            }
            if (!m_oLearningPlanStatus.Contains(oStatus))
            {
                m_oLearningPlanStatus.Add(oStatus);
            }
        }

        /// <summary>
        /// Each GetParamsString result already ends in a newline and AppendLine adds another, so
        /// entries are separated by blank lines; ID does not appear in the output.
        /// </summary>
        public override string ToString()
        {
            StringBuilder oResultBuilder = new StringBuilder();
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("Course", Course));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("Student", Student));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("UseStatusProfile", UseStatusProfile));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("StatusList", StatusList));
            return oResultBuilder.ToString();
        }

        /// <summary>
        /// Returns the base object hash, so hashing stays tied to the instance and not to its
        /// contents.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private int? m_iID;
        private bool m_bUseStatusProfile;
        private List<LearningPlanStatus> m_oLearningPlanStatus;
        private Course m_oCourse;
        private UserExtension m_oStudent;

    }
}
