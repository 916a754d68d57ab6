/*
 * Bundles the values that describe a set of exercises into one serializable object: filter
 * objects, text search fields, paging and ordering settings, an ID list and optional flags.
 * Statuses are stored as the int values of the Status enum. ContainsCorruptedStatus and
 * GetRealStatusList keep the Corrupted status apart from the others, so callers can handle it
 * separately. GetIDsAsString and ToString render the settings as text, ToString through
 * ObjectServices.GetParamsString.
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
    public class ExerciseProfile
    {
        /// <summary>
        /// Leaves Id at its field default of -1.
        /// </summary>
        public ExerciseProfile() { }

        /// <summary>
        /// Sets only Id; every other setting stays null or false.
        /// </summary>
        public ExerciseProfile(int iId)
        {
            this.m_iId = iId;
        }

        public UserExtension Author
        {
            get { return m_oAuthor; }
            set { m_oAuthor = value; }
        }

        public LicencePacket LicencePacket
        {
            get { return m_oPacket; }
            set { m_oPacket = value; }
        }

        public Category Category
        {
            get { return m_oCategory; }
            set { m_oCategory = value; }
        }

        public bool RecurseCategory
        {
            get { return m_bRecurseCategory; }
            set { m_bRecurseCategory = value; }
        }

        /// <summary>
        /// Holds int casts of Status values, not the enum itself; it is null until AddStatus runs
        /// or a list is assigned.
        /// </summary>
        public List<int> StatusList
        {
            get { return m_oStatusList; }
            set { m_oStatusList = value; }
        }        

        public int Id
        {
            get { return m_iId; }
            set { m_iId = value; }
        }

        public bool UseStatusProfile
        {
            get { return m_bUseStatusProfile; }
            set { m_bUseStatusProfile = value; }
        }

        public string SearchTitle
        {
            get { return m_strSearchTitle; }
            set { m_strSearchTitle = value; }
        }

        public string SearchDescription
        {
            get { return m_strSearchDescription; }
            set { m_strSearchDescription = value; }
        }

        public string SearchOriFilename
        {
            get { return m_strSearchOriFilename; }
            set { m_strSearchOriFilename = value; }
        }

        public string CLSID
        {
            get { return m_strCLSID; }
            set { m_strCLSID = value; }
        }

        public PagingParameters PagingParameters
        {
            get { return m_oPagingParameters; }
            set { m_oPagingParameters = value; }
        }

        public OrderList OrderList
        {
            get { return m_oOrderList; }
            set { m_oOrderList = value; }
        }

        /// <summary>
        /// Separate from Id; a list of IDs that GetIDsAsString renders as comma-separated text.
        /// </summary>
        public List<int> IDs
        {
            get { return m_iIDs; }
            set { m_iIDs = value; }
        }


        public SeriesStructure SeriesStructure
        {
            get { return m_oSeriesStructure; }
            set { m_oSeriesStructure = value; }
        }

        public bool RecurseSeriesStructure
        {
            get { return m_bRecurseSeriesStructure; }
            set { m_bRecurseSeriesStructure = value; }
        }

        /// <summary>
        /// Three states: null means no value was chosen.
        /// </summary>
        public bool? IsDynamicExercise
        {
            get { return m_oIsDynamicExercise; }
            set { m_oIsDynamicExercise = value; }
        }

        public int? AuthorPaidYearId
        {
            get { return m_iAuthorPaidYearId; }
            set { m_iAuthorPaidYearId = value; }
        }

        /// <summary>
        /// Casts the enum to int before storing, creates the list on first use and skips a status
        /// already present, so adding the same status twice keeps one entry.
        /// </summary>
        public void AddStatus(Status oStatus)
        {
            if (m_oStatusList == null)
            {
                m_oStatusList = new List<int>();
            }
            if (!m_oStatusList.Contains((int)oStatus))
            {
                m_oStatusList.Add((int)oStatus);
            }
        }


        /// <summary>
        /// Returns false both when no list exists and when the list lacks Corrupted.
        /// </summary>
        public bool ContainsCorruptedStatus()
        {
            if (m_oStatusList != null)
            {
                return m_oStatusList.Contains((int)LiftServicesDB.Util.Status.Corrupted);
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the Statuslist without "corrupted"
        /// </summary>
        /// <returns></returns>
        public List<int> GetRealStatusList()
        {
            // Always returns a new list, empty when StatusList is null; a list holding two other
            // statuses plus Corrupted yields just those two. Editing the result does not change
            // the profile.
            List<int> oResultList = new List<int>();
            if (m_oStatusList != null)
            {
                foreach (int iStatus in m_oStatusList)
                {
                    if (iStatus != (int)LiftServicesDB.Util.Status.Corrupted)
                    {
                        oResultList.Add(iStatus);
                    }
                }
            }


            return oResultList;
        }

        /// <summary>
        /// Joins the IDs with a comma and a space: [3, 7, 9] gives "3, 7, 9", and a null or empty
        /// list gives an empty string.
        /// </summary>
        public string GetIDsAsString()
        {
            StringBuilder oBuilder = new StringBuilder();
            if (m_iIDs != null)
            {
                foreach (int iID in m_iIDs)
                {
                    // A separator is written only after something has been appended, so none
                    // precedes the first ID.
                    if (oBuilder.Length > 0)
                    {
                        oBuilder.Append(", ");
                    }
                    oBuilder.Append(iID);
                }
            }
            return oBuilder.ToString();
        }


        /// <summary>
        /// Lists every property except SeriesStructure and RecurseSeriesStructure, one
        /// GetParamsString block per entry, each followed by an extra line break.
        /// </summary>
        public override string ToString()
        {
            StringBuilder oResultBuilder = new StringBuilder();
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("Author", Author));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("LicencePacket", LicencePacket));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("Category", Category));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("RecurseCategory", RecurseCategory));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("StatusList", StatusList));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("Id", Id));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("UseStatusProfile", UseStatusProfile));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("SearchTitle", SearchTitle));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("SearchDescription", SearchDescription));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("SearchOriFilename", SearchOriFilename));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("CLSID", CLSID));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("IsDynamicExercise", IsDynamicExercise));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("PagingParameters", PagingParameters));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("OrderList", OrderList));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("IDs", IDs));
            oResultBuilder.AppendLine(ObjectServices.GetParamsString("AuthorPaidYearId", m_iAuthorPaidYearId));
            return oResultBuilder.ToString();
        }

        /// <summary>
        /// Returns the base object hash, so hashing is tied to the instance.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private Category m_oCategory;
        private bool m_bRecurseCategory;
        private LicencePacket m_oPacket;
        private List<int> m_oStatusList;
        /// <summary>
        /// -1 is the Id of a profile built without an id.
        /// </summary>
        private int m_iId = -1;
        private bool m_bUseStatusProfile;
        private UserExtension m_oAuthor;
        private string m_strSearchOriFilename;
        private string m_strSearchDescription;
        private string m_strSearchTitle;
        private string m_strCLSID;
        private PagingParameters m_oPagingParameters;
        private OrderList m_oOrderList;
        private List<int> m_iIDs;
        private SeriesStructure m_oSeriesStructure;
        private bool m_bRecurseSeriesStructure;
        private bool? m_oIsDynamicExercise;
        private int? m_iAuthorPaidYearId;
    }
}
