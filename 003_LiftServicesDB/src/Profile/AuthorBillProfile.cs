/*
 * Holds an optional author id, business year and author last name. ToString turns them into one
 * line of text each through ObjectServices.GetParamsString.
 */
using System;
using System.Text;
using LiftServicesDB.Util;

namespace LiftServicesDB.Profile
{
    [Serializable]
    public class AuthorBillProfile
    {
        /// <summary>
        /// These are nullable ints, so each value can be left unset as null rather than 0.
        /// </summary>
        private int? m_iAuthorID;
        private int? m_iBusinessYear;
        private string m_strAuthorLastname;

        public int? AuthorID
        {
            get { return m_iAuthorID; }
            set { m_iAuthorID = value; }
        }

        public int? BusinessYear
        {
            get { return m_iBusinessYear; }
            set { m_iBusinessYear = value; }
        }

        public string AuthorLastname
        {
            get { return m_strAuthorLastname; }
            set { m_strAuthorLastname = value; }
        }


        #region Hash

        /// <summary>
        /// Returns parameters and values as string
        /// </summary>
        /// <returns>Returns parameters and values as string</returns>
        public override string ToString()
        {
            var hash = new StringBuilder();
            // Lines are appended in the order AuthorID, AuthorLastname, BusinessYear, not in
            // declaration order. AppendLine ends every line with a newline, including the last.
            hash.AppendLine(ObjectServices.GetParamsString("AuthorID", m_iAuthorID));
            hash.AppendLine(ObjectServices.GetParamsString("AuthorLastname", m_strAuthorLastname));
            hash.AppendLine(ObjectServices.GetParamsString("BusinessYear", m_iBusinessYear));
            return hash.ToString();
        }


        /// <summary>
        /// Returns hashcode
        /// </summary>
        /// <returns>Returns hashcode</returns>
        public override int GetHashCode()
        {
            // Keeps the inherited reference-based hash, so two profiles with equal values still
            // hash differently.
            return base.GetHashCode();
        }

        #endregion
    }
}
