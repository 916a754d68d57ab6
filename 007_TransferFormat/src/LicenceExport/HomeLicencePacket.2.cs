/*
 * Holds the data of an exported home licence packet and exposes it to XmlSerializer as elements in
 * a fixed order, while reporting changes through OnPropertyChanged from PropertyChangedObject. Of
 * the 24 properties, 19 notify only when the value actually changes, two notify on every
 * assignment, and three never notify. The order-number list is completed when it is read: reading
 * OrderNumbers appends an entry built from the packet's own OrderNumber, names and descriptions
 * when that code is missing. The lookup helpers search that list by code and fall back to
 * packet-level names when an entry or its names are missing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
    [Serializable]
    public class HomeLicencePacket : PropertyChangedObject
    {
        #region Constructors

        public HomeLicencePacket() { }

        /// <summary>
        /// The backing fields are assigned directly, so construction makes no OnPropertyChanged
        /// calls. OrderNumber and the packet-level names stay null until they are set, which keeps
        /// the OrderNumbers getter from appending anything yet.
        /// </summary>
        public HomeLicencePacket(MainSeriesElement oSeries, 
            List<HomeOrderNumber> oOrderNumbers,  DateTime dtExportTime
            , HomeOrderNumber oFullVersionOrderNumber)
            : this()
        {
            m_oSeries = oSeries;
            m_oOrderNumbers = oOrderNumbers;
            
            m_dtExportTime = dtExportTime;

            m_oFullVersionOrderNumber = oFullVersionOrderNumber;
        }

        #endregion

        #region Members

        #region Xml Elemente

        // !!! Reihenfolge beibehalten
        #region Interne XML-Daten

        /// <summary>
        /// root
        /// </summary>
        private MainSeriesElement m_oSeries;

        /// <summary>
        /// to use MainSeries base class
        /// </summary>
        private string m_strOrderNumber;

        #endregion

        #region Exportierte XML-Daten

        /// <summary>
        /// OrderNumber in the same order of the series
        /// </summary>
        private List<HomeOrderNumber> m_oOrderNumbers;

        /// <summary>
        /// Data and Time, when this LP was exported
        /// </summary>
        private DateTime m_dtExportTime;

        #endregion

        #region Neue XML-Daten

        /// <summary>
        /// Name of the Licence-Packet
        /// </summary>
        private string m_strLicPacketName;

        /// <summary>
        /// Name of the current package
        /// </summary>
        private string m_strOrderNumberName;

        /// <summary>
        /// Is this licence packet for a language version
        /// </summary>
        private bool m_bIsLanguageVersion;

        /// <summary>
        /// Language name in English
        /// </summary>
        private string m_strLanguageName;

        /// <summary>
        /// first lesson to display for non full versions
        /// </summary>
        private int m_iFirstLesson;

        /// <summary>
        /// last lesson to display for non full versions
        /// </summary>
        private int m_iLastLesson;

        private List<SeriesDynamicExercise> m_oDynamicExercises;

        /// <summary>
        /// additional title, which is added after the licence packet name
        /// </summary>
        private string m_strAdditionalTitel;

        /// <summary>
        /// description of the licence packet
        /// </summary>
        private string m_strDescription;

        /// <summary>
        /// Description of the current order number package
        /// </summary>
        private string m_strOrderNumberDescription;

        /// <summary>
        /// determines, if the licence packet is a demo version of a full version
        /// </summary>
        private bool m_bIsDemoVersion;

        #region Tree Display Type
        
        /// <summary>
        /// determines, how a tree should be displayed
        /// </summary>
        private TreeDisplayType m_oTreeDisplayType;
        
        /// <summary>
        /// should the tree be displayed in the first level
        /// </summary>
        private bool m_bTreeDisplayLevel1;
        /// <summary>
        /// should the tree be displayed in the second level
        /// </summary>
        private bool m_bTreeDisplayLevel2;
        /// <summary>
        /// should the tree be displayed in the third level
        /// </summary>
        private bool m_bTreeDisplayLevel3;
        /// <summary>
        /// should the tree be displayed in the fourth level
        /// </summary>
        private bool m_bTreeDisplayLevel4;

        #endregion

        /// <summary>
        /// should every tree be displayed separately in a vocative fromat
        /// </summary>
        private bool m_bAllowVocative;

        /// <summary>
        /// Licence packet Version to display in Lessonmap
        /// </summary>
        private int m_iVersion;

        /// <summary>
        /// ShortName of the order number
        /// </summary>
        private string m_strShortName;

        /// <summary>
        /// Order number of the complete version
        /// </summary>
        private HomeOrderNumber m_oFullVersionOrderNumber;

        #endregion

        #endregion
        #endregion

        #region Eigensachaften

        /// <summary>
        /// XmlSerializer writes these elements in ascending Order value, from 1 to 24. Once any
        /// member uses Order, every serialized member must have one, so a new property needs its
        /// own Order value too.
        /// </summary>
        [XmlElement(Order = 1)]
        public MainSeriesElement Series
        {
            get { return m_oSeries; }
            // Notifies on every assignment, even when the same series is set again, unlike the
            // guarded setters further down.
            set 
            { 
                m_oSeries = value;
                OnPropertyChanged("Series");
            }
        }

        /// <summary>
        /// A plain setter with no notification. Besides being serialized, the value feeds the
        /// OrderNumbers getter, which uses it as the code of the entry it may append.
        /// </summary>
        [XmlElement(Order = 2)]
        public string OrderNumber
        {
            get { return m_strOrderNumber; }
            set { m_strOrderNumber = value; }
        }

        [XmlElement(Order = 3)]
        public DateTime ExportTime
        {
            get { return m_dtExportTime; }
            // Notifies unconditionally, like Series. The constructor writes the field directly and
            // so does not notify.
            set 
            {
                m_dtExportTime = value;
                OnPropertyChanged("ExportTime");
            }
        }

        [XmlElement(Order = 4)]
        public string LicPacketName
        {
            get { return m_strLicPacketName; }
            set
            {
                // This guarded pattern is used by most setters here. Because string != compares by
                // value, assigning an equal string raises no notification.
                if (m_strLicPacketName != value)
                {
                    m_strLicPacketName = value;
                    OnPropertyChanged("LicPacketName");
                }
            }
        }

        /// <summary>
        /// Not notified. The value is copied into the entry that the OrderNumbers getter may
        /// append, so it must be set before that getter first runs while the code is missing.
        /// </summary>
        [XmlElement(Order = 5)]
        public string OrderNumberName
        {
            get { return m_strOrderNumberName; }
            set { m_strOrderNumberName = value; }
        }

        [XmlElement(Order = 6)]
        public bool IsLanguageVersion
        {
            get { return m_bIsLanguageVersion; }
            set
            {
                if (m_bIsLanguageVersion != value)
                {
                    m_bIsLanguageVersion = value;
                    OnPropertyChanged("IsLanguageVersion");
                }
            }
        }

        [XmlElement(Order = 7)]
        public string LanguageName
        {
            get { return m_strLanguageName; }
            set
            {
                if (m_strLanguageName != value)
                {
                    m_strLanguageName = value;
                    OnPropertyChanged("LanguageName");
                }
            }
        }

        [XmlElement(Order = 8)]
        public int FirstLesson
        {
            get { return m_iFirstLesson; }
            set
            {
                // Accepts any int. Nothing here relates FirstLesson to LastLesson, and both
                // default to 0.
                if (m_iFirstLesson != value)
                {
                    m_iFirstLesson = value;
                    OnPropertyChanged("FirstLesson");
                }
            }
        }

        [XmlElement(Order = 9)]
        public int LastLesson
        {
            get { return m_iLastLesson; }
            set
            {
                if (m_iLastLesson != value)
                {
                    m_iLastLesson = value;
                    OnPropertyChanged("LastLesson");
                }
            }
        }

        [XmlElement(Order = 10)]
        public List<SeriesDynamicExercise> DynamicExercises
        {
            get { return m_oDynamicExercises; }
            set
            {
                // For a List, != compares references. Replacing the list with a new one that holds
                // the same items still notifies, while editing the current list in place never
                // does.
                if (m_oDynamicExercises != value)
                {
                    m_oDynamicExercises = value;
                    OnPropertyChanged("DynamicExercises");
                }
            }
        }

        [XmlElement(Order = 11)]
        public string AdditionalTitel
        {
            get { return m_strAdditionalTitel; }
            set
            {
                // AdditionalTitel is also the fallback additional name in the display-name helpers
                // and is copied into any entry the OrderNumbers getter appends.
                if (m_strAdditionalTitel != value)
                {
                    m_strAdditionalTitel = value;
                    OnPropertyChanged("AdditionalTitel");
                }
            }
        }

        [XmlElement(Order = 12)]
        public string Description
        {
            get { return m_strDescription; }
            set
            {
                if (m_strDescription != value)
                {
                    m_strDescription = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        [XmlElement(Order = 13)]
        public string OrderNumberDescription
        {
            // Not notified. Like OrderNumberName, it is copied into an appended entry, so its
            // value at the time of that first read is what the entry keeps.
            get { return m_strOrderNumberDescription; }
            set { m_strOrderNumberDescription = value; }
        }

        [XmlElement(Order = 14)]
        public bool IsDemoVersion
        {
            get { return m_bIsDemoVersion; }
            set
            {
                if (m_bIsDemoVersion != value)
                {
                    m_bIsDemoVersion = value;
                    OnPropertyChanged("IsDemoVersion");
                }
            }
        }

        [XmlElement(Order = 15)]
        public List<HomeOrderNumber> OrderNumbers
        {
            // Reading this property can change the list and raise a notification. XmlSerializer
            // calls this getter when writing the packet, so serializing can also add the entry.
            get 
            {
                // Appends only when a list exists, a code is set and HomeOrderNumber.Contains
                // reports that code as missing. With a null list nothing is created and null is
                // returned.
                if (m_oOrderNumbers != null && m_strOrderNumber != null && !HomeOrderNumber.Contains(m_oOrderNumbers, m_strOrderNumber))
                {
                    // add order number info from Xml-document directly
                    m_oOrderNumbers.Add(new HomeOrderNumber(m_strOrderNumber, LicPacketName, AdditionalTitel
                        , this.m_strOrderNumberName, this.m_strOrderNumberDescription, null, null));

                    OnPropertyChanged("OrderNumbers");
                }

                return m_oOrderNumbers;
            }
            set 
            { 
                // Reference comparison, as in DynamicExercises. Setting a new list does not run
                // the append check; that happens on the next read.
                if (m_oOrderNumbers != value)
                {
                    m_oOrderNumbers = value;
                    OnPropertyChanged("OrderNumbers");
                }
            }
        }

        #region Tree Display Type

        [XmlElement(Order = 16)]
        public TreeDisplayType TreeDisplayTypeEnum
        {
            get { return m_oTreeDisplayType; }
            set 
            { 
                if (m_oTreeDisplayType != value)
                {
                    m_oTreeDisplayType = value;
                    OnPropertyChanged("TreeDisplayTypeEnum");
                }
            }
        }

        [XmlElement(Order = 17)]
        public bool TreeDisplayLevel1
        {
            get { return m_bTreeDisplayLevel1; }
            set 
            {
                if (m_bTreeDisplayLevel1 != value)
                {
                    m_bTreeDisplayLevel1 = value;
                    OnPropertyChanged("TreeDisplayLevel1");
                }
            }
        }
        [XmlElement(Order = 18)]
        public bool TreeDisplayLevel2
        {
            get { return m_bTreeDisplayLevel2; }
            set
            {
                if (m_bTreeDisplayLevel2 != value)
                {
                    m_bTreeDisplayLevel2 = value;
                    OnPropertyChanged("TreeDisplayLevel2");
                }
            }
        }
        [XmlElement(Order = 19)]
        public bool TreeDisplayLevel3
        {
            get { return m_bTreeDisplayLevel3; }
            set
            {
                if (m_bTreeDisplayLevel3 != value)
                {
                    m_bTreeDisplayLevel3 = value;
                    OnPropertyChanged("TreeDisplayLevel3");
                }
            }
        }

        /// <summary>
        /// should the tree be displayed in the fourth level
        /// </summary>
        [XmlElement(Order = 20)]
        public bool TreeDisplayLevel4
        {
            get { return m_bTreeDisplayLevel4; }
            set
            {
                if (m_bTreeDisplayLevel4 != value)
                {
                    m_bTreeDisplayLevel4 = value;
                    OnPropertyChanged("TreeDisplayLevel4");
                }
            }
        }

        #endregion

        [XmlElement(Order = 21)]
        public bool AllowVocative
        {
            get { return m_bAllowVocative; }
            set
            {
                if (m_bAllowVocative != value)
                {
                    m_bAllowVocative = value;
                    OnPropertyChanged("AllowVocative");
                }
            }
        }

        /// <summary>
        /// A plain int, not System.Version, so no major/minor comparison applies to it.
        /// </summary>
        [XmlElement(Order = 22)]
        public int Version
        {
            get { return m_iVersion; }
            set
            {
                if (m_iVersion != value)
                {
                    m_iVersion = value;
                    OnPropertyChanged("Version");
                }
            }
        }

        [XmlElement(Order = 23)]
        public string ShortName
        {
            get { return m_strShortName; }
            set
            {
                if (m_strShortName != value)
                {
                    m_strShortName = value;
                    OnPropertyChanged("ShortName");
                }
            }
        }

        /// <summary>
        /// Order number of the complete version
        /// </summary>
        [XmlElement(Order = 24)]
        public HomeOrderNumber FullVersionOrderNumber
        {
            get { return m_oFullVersionOrderNumber; }
            set 
            {
                if (m_oFullVersionOrderNumber != value)
                {
                    m_oFullVersionOrderNumber = value;
                    OnPropertyChanged("FullVersionOrderNumber");
                }
            }
        }
        #endregion

        #region Funktionen

        /// <summary>
        /// Linear search that returns the first entry whose Code equals strBN under ==. Returns
        /// null when no entry matches.
        /// </summary>
        public HomeOrderNumber GetHomeOrderNumber(string strBN)
        {
            // Goes through the OrderNumbers getter, so the packet's own OrderNumber entry is
            // appended first if missing and can be found here. The list must be non-null, since
            // foreach over null throws NullReferenceException.
            foreach (HomeOrderNumber oHON in this.OrderNumbers)
            {
                if (oHON.Code == strBN)
                {
                    return oHON;
                }
            }

            return null;
        }

        public string GetCompleteOrderNumberDisplayName(string strBN)
        {
            HomeOrderNumber oHON = this.GetHomeOrderNumber(strBN);

            // An entry that is missing, or has a null or empty DisplayName, falls back to
            // LicPacketName.
            string strDisplayName = oHON != null ? oHON.DisplayName : null;
            if (string.IsNullOrEmpty(strDisplayName))
            {
                // replace by licence packet name
                strDisplayName = this.LicPacketName;
            }
            
            // Falls back the same way, to the packet's AdditionalTitel.
            string strAdditionalDisplayName = oHON != null ? oHON.AdditionalDisplayName : null;
            if (string.IsNullOrEmpty(strAdditionalDisplayName))
            {
                // replace by additional title of the licence packet
                strAdditionalDisplayName = this.AdditionalTitel;
            }

            string strName = strDisplayName;
            // The separator is added only when an additional name exists. Example: with
            // DisplayName empty, LicPacketName "Maths" and AdditionalDisplayName "Part 2", the
            // result is "Maths ‒ Part 2". With no additional name and an empty AdditionalTitel, it
            // is just "Maths".
            if (!string.IsNullOrEmpty(strAdditionalDisplayName))
            {
                strName += " \u2012 " + strAdditionalDisplayName;
            }

            return strName;
        }

        /// <summary>
        /// Same fallback as the first half of GetCompleteOrderNumberDisplayName, without the
        /// additional part. It returns LicPacketName as is, which may be null.
        /// </summary>
        public string GetOrderNumberDisplayName(string strBN)
        {
            HomeOrderNumber oHON = this.GetHomeOrderNumber(strBN);

            string strDisplayName = oHON != null ? oHON.DisplayName : null;
            if (string.IsNullOrEmpty(strDisplayName))
            {
                // replace by licence packet name
                strDisplayName = this.LicPacketName;
            }

            return strDisplayName;
        }

        /// <summary>
        /// Mirrors GetOrderNumberDisplayName for the additional name and returns AdditionalTitel as
        /// is when the entry gives none.
        /// </summary>
        public string GetOrderNumberAdditionalDisplayName(string strBN)
        {
            HomeOrderNumber oHON = this.GetHomeOrderNumber(strBN);

            string strAdditionalDisplayName = oHON != null ? oHON.AdditionalDisplayName : null;
            if (string.IsNullOrEmpty(strAdditionalDisplayName))
            {
                // replace by additional title of the licence packet
                strAdditionalDisplayName = this.AdditionalTitel;
            }

            return strAdditionalDisplayName;
        }

        public string GetOrderNumberDescription(string strBN)
        {
            HomeOrderNumber oHON = this.GetHomeOrderNumber(strBN);

            // No fallback here: returns the entry's InternetDescription, or null when no entry has
            // that code, never the packet-level Description.
            return oHON != null ? oHON.InternetDescription : null;
        }

        #endregion
    }
}
