/*
 * Holds the descriptive data of one order number (code, display names, internet title and
 * description, shop link and relative picture URL) in a serializable object whose setters call
 * OnPropertyChanged from the base class. The XmlElement Order values fix the element sequence for
 * XmlSerializer, and the public parameterless constructor lets the serializer create instances.
 * The static Contains helper looks a code up in a list of these objects.
 */
using System;
using System.Collections.Generic;

namespace TransferFormat.LicenceExport
{
    [Serializable]
    public class HomeOrderNumber : PropertyChangedObject
    {
        private string m_strCode;
        private string m_strDisplayName;
        private string m_strAdditionalDisplayName;
        private string m_strInternetTitle;
        private string m_strInternetDescription;
        private string m_strShopLink;
        private string m_strRelativePictureURL;

        /// <summary>
        /// XmlSerializer needs this constructor; it creates the object empty and fills it through
        /// the setters.
        /// </summary>
        public HomeOrderNumber()
        {
        }

        /// <summary>
        /// Fills the fields directly, so no change notifications are raised during construction;
        /// strImageURL is stored as RelativePictureURL.
        /// </summary>
        public HomeOrderNumber(string strCode, string strDisplayName, 
            string strAdditionalDisplayName, string strInternetTitle, 
            string strInternetDescription, string strShopLink, string strImageURL)
        {
            m_strCode = strCode;
            m_strDisplayName = strDisplayName;
            m_strAdditionalDisplayName = strAdditionalDisplayName;
            m_strInternetTitle = strInternetTitle;
            m_strInternetDescription = strInternetDescription;
            m_strShopLink = strShopLink;
            m_strRelativePictureURL = strImageURL;
        }

        /// <summary>
        /// Order values 1 to 7 fix the element order that XmlSerializer writes and expects.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public string Code
        {
            get { return m_strCode; }
            set
            {
                // Equal values are ignored, so assigning the same value again raises no
                // notification; string != compares ordinally and is case-sensitive.
                if (m_strCode != value)
                {
                    m_strCode = value;
                    OnPropertyChanged("Code");
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 2)]
        public string DisplayName
        {
            get { return m_strDisplayName; }
            set
            {
                if (m_strDisplayName != value)
                {
                    m_strDisplayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 3)]
        public string AdditionalDisplayName
        {
            get { return m_strAdditionalDisplayName; }
            set
            {
                if (m_strAdditionalDisplayName != value)
                {
                    m_strAdditionalDisplayName = value;
                    OnPropertyChanged("AdditionalDisplayName");
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 4)]
        public string InternetTitle
        {
            get { return m_strInternetTitle; }
            set
            {
                if (m_strInternetTitle != value)
                {
                    m_strInternetTitle = value;
                    OnPropertyChanged("InternetTitle");
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 5)]
        public string InternetDescription
        {
            get { return m_strInternetDescription; }
            set
            {
                if (m_strInternetDescription != value)
                {
                    m_strInternetDescription = value;
                    OnPropertyChanged("InternetDescription");
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 6)]
        public string ShopLink
        {
            get { return m_strShopLink; }
            set
            {
                if (m_strShopLink != value)
                {
                    m_strShopLink = value;
                    OnPropertyChanged("ShopLink");
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 7)]
        public string RelativePictureURL
        {
            get { return m_strRelativePictureURL; }
            set
            {
                if (m_strRelativePictureURL != value)
                {
                    m_strRelativePictureURL = value;
                    OnPropertyChanged("RelativePictureURL");
                }
            }
        }

        /// <summary>
        /// Searches the list linearly by Code with ==, so matching is exact and case-sensitive. A
        /// null list gives false, and a null strCode matches an entry whose Code is null.
        /// </summary>
        internal static bool Contains(List<HomeOrderNumber> oOrderNumbers, string strCode)
        {
            if (oOrderNumbers != null)
            {
                foreach (HomeOrderNumber oHomeOrderNumber in oOrderNumbers)
                {
                    if (oHomeOrderNumber.Code == strCode)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
