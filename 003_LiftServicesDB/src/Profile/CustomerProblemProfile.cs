/*
 * Serializable data holder for a customer problem: an optional ID, Ticketnumber, description,
 * email, and lists of states and problem types. AddStatus and AddType create their list on first
 * use and add only items not already contained, while the States and Types setters replace the
 * list outright. ToString writes the states, Ticketnumber and description through
 * ObjectServices.GetParamsString, one line each.
 */
using LiftServicesDB.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace LiftServicesDB.Profile
{
    [Serializable]
    public class CustomerProblemProfile
    {
        private int? m_iID;

        /// <summary>
        /// Null until AddStatus runs or States is assigned, so readers of States must handle null;
        /// Types behaves the same way.
        /// </summary>
        private List<CustomerProblemState> m_oStateList;
        public List<CustomerProblemState> States
        {
            get { return m_oStateList; }
            set { m_oStateList = value; }
        }

        private string m_strTicketnumber;
        public string Ticketnumber
        {
            get { return m_strTicketnumber; }
            set { m_strTicketnumber = value; }
        }

        private string m_strDescription;
        public string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }

        public int? ID
        {
            get { return m_iID; }
            set { m_iID = value; }
        }

        private List<ProblemType> m_oTypeList;
        public List<ProblemType> Types
        {
            get { return m_oTypeList; }
            set { m_oTypeList = value; }
        }

        private string m_strEmail;
        /// <summary>
        /// prop to get or set the email adress of the associated student
        /// </summary>
        public string Email
        {
            get { return m_strEmail; }
            set { m_strEmail = value; }
        }


        /// <summary>
        /// Adds the status to customer problem
        /// </summary>
        /// <param name="oStatus"></param>
        public void AddStatus(CustomerProblemState oStatus)
        {
            if (m_oStateList == null)
                m_oStateList = new List<CustomerProblemState>();

            // Duplicates are judged by the list's Contains, i.e. by CustomerProblemState's
            // equality, so adding an equal state twice keeps one entry.
            if (!(m_oStateList.Contains(oStatus)))
                m_oStateList.Add(oStatus);
        }

        /// <summary>
        /// Add the type to customer problem
        /// </summary>
        /// <param name="oType"></param>
        public void AddType(ProblemType oType)
        {
            if (m_oTypeList == null)
                m_oTypeList = new List<ProblemType>();

            if(!(m_oTypeList.Contains(oType)))
                m_oTypeList.Add(oType);
        }
     
        /// <summary>
        /// ID, Types and Email are not included in the text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ObjectServices.GetParamsString("States", m_oStateList));
            sb.AppendLine(ObjectServices.GetParamsString("Ticketnumber", m_strTicketnumber));
            sb.AppendLine(ObjectServices.GetParamsString("Description", m_strDescription));
            return sb.ToString();
        }

        /// <summary>
        /// Same as the inherited hash. The class does not override Equals either, so instances
        /// compare by reference and hash consistently with that.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
