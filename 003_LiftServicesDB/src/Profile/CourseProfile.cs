/*
 * Holds an optional course ID and a UserExtension tutor, and renders only the ID as text through
 * ObjectServices.GetParamsString.
 */
using System;
using System.Text;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;

namespace LiftServicesDB.Profile
{
    [Serializable]
    public class CourseProfile
    {
        private int? m_iID;
        private UserExtension m_oTutor;

        public int? ID
        {
            get { return m_iID; }
            set { m_iID = value; }
        }

        public UserExtension Tutor
        {
            get { return m_oTutor; }
            set { m_oTutor = value; }
        }


        #region Hash

        /// <summary>
        /// Returns parameters and values as string
        /// </summary>
        /// <returns>Returns parameters and values as string</returns>
        public override string ToString()
        {
            var hash = new StringBuilder();
            // Only ID is written and Tutor is left out, so two profiles that differ only by tutor
            // give the same string.
            hash.AppendLine(ObjectServices.GetParamsString("ID", m_iID));
            return hash.ToString();
        }


        /// <summary>
        /// Returns hashcode
        /// </summary>
        /// <returns>Returns hashcode</returns>
        public override int GetHashCode()
        {
            // The hash stays reference-based, so profiles with equal values hash differently.
            return base.GetHashCode();
        }

        #endregion
    }
}
