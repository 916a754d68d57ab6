/*
 * Serializable holder for paging state. It records how many rows to skip and take, which elements
 * the current page spans, whether more rows follow, a total count and a result flag. Apart from
 * HasPrecedingElements, every value is stored as set, and none is validated.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace LiftServicesDB.Util
{
    [Serializable]
    public class PagingParameters
    {
        public int Limit
        {
            get { return m_iLimit;}
            set { m_iLimit = value;}
        }
        private int m_iSkip;
        private int m_iLimit;

        public int Skip
        {
            get { return m_iSkip; }
            set { m_iSkip = value; }
        }
        public int FirstElement
        {
            get { return m_iFirstElement;}
            set { m_iFirstElement = value;}
        }
        public int LastElement
        {
            get { return m_iLastElement;}
            set { m_iLastElement = value;}
        }

        [XmlIgnore]
        public bool HasPrecedingElements
        {
            // Computed from Skip and marked XmlIgnore, so it is never written to or read from XML.
            // Any Skip above 0 means earlier rows exist.
            get { return m_iSkip > 0; }
        }

        public bool HasFollowingElements
        {
            // Stored rather than derived, unlike HasPrecedingElements. Nothing in this class sets
            // it, so it must be set by whoever fills the page.
            get { return m_bHasFollowingElements; }
            set { m_bHasFollowingElements = value; }
        }
            

        public int Count
        {
            get { return m_iCount; }
            set { m_iCount = value; }
        }

        public bool IsResult
        {
            get { return m_bIsResult; }
            set { m_bIsResult = value; }
        }

        bool m_bHasFollowingElements;
        int m_iFirstElement;
        int m_iLastElement;
        int m_iCount;
        bool m_bIsResult;

        /// <summary>
        /// Writes one line per paging property. Count and IsResult are not included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder oBuilder = new StringBuilder();

            oBuilder.AppendLine(ObjectServices.GetParamsString("Limit", Limit));
            oBuilder.AppendLine(ObjectServices.GetParamsString("Skip", Skip));
            oBuilder.AppendLine(ObjectServices.GetParamsString("FirstElement", FirstElement));
            oBuilder.AppendLine(ObjectServices.GetParamsString("LastElement", LastElement));
            oBuilder.AppendLine(ObjectServices.GetParamsString("HasPrecedingElements", HasPrecedingElements));
            oBuilder.AppendLine(ObjectServices.GetParamsString("HasFollowingElements", HasFollowingElements));

            return oBuilder.ToString();
        }
    }
}
