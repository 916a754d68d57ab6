/*
 * Holds one home area of a series as a database-backed object: name, description, picture path,
 * sort number and a medal flag, written to XML in the order the XmlElement attributes give. The
 * parameterised constructor passes the id to the ObjectFromDB base and sets the fields directly,
 * so it raises no change notifications. Later changes go through the setters, which call the
 * inherited OnPropertyChanged.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace TransferFormat.LicenceExport
{
    [Serializable]
    public class SeriesHomeArea : ObjectFromDB
    {
        string m_strName;
        string m_strRelativePictureURL;
        int m_iOrderNumber;
        bool m_bIsMedalRelevant;
        String m_strDescription;

        public SeriesHomeArea() : base()
        {
        }

        public SeriesHomeArea(int iID, string strName, string strDescription, string strRelativePictureURL, int iOrderNumber, Boolean bIsMedalRelevant) : base(iID)
        {
            m_strName = strName;
            this.m_strDescription = strDescription;
            m_strRelativePictureURL = strRelativePictureURL;
            m_iOrderNumber = iOrderNumber;
            m_bIsMedalRelevant = bIsMedalRelevant;
        }

        [XmlElement(Order = 1)]
        public string Name
        {
            get
            {
                return m_strName;
            }
            // Name, RelativePictureURL and OrderNumber raise a notification on every set, even
            // when the value is unchanged.
            set
            {
                m_strName = value;
                OnPropertyChanged("Name");
            }
        }

        [XmlElement(Order = 2)]
        public string RelativePictureURL
        {
            get
            {
                return m_strRelativePictureURL;
            }
            set
            {
                m_strRelativePictureURL = value;
                OnPropertyChanged("RelativePictureURL");
            }
        }

        [XmlElement(Order = 3)]
        public int OrderNumber
        {
            get
            {
                return m_iOrderNumber;
            }
            set
            {
                m_iOrderNumber = value;
                OnPropertyChanged("OrderNumber");
            }
        }

        [XmlElement(Order = 4)]
        public Boolean IsMedalRelevant
        {
            get
            {
                return m_bIsMedalRelevant;
            }
            set
            {
                // IsMedalRelevant and Description notify only when the value actually changes;
                // Description compares the strings by value.
                if (m_bIsMedalRelevant != value) 
                { 
                m_bIsMedalRelevant = value;
                OnPropertyChanged("IsMedalRelevant");
                }
            }
        }

        [XmlElement(Order = 5)]
        public string Description
        {
            get
            {
                return m_strDescription;
            }
            set
            {
                if (m_strDescription != value)
                {
                    m_strDescription = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Returns the name, so the object shows as its name wherever it is turned into text. The
        /// result is null if no name was set.
        /// </summary>
        public override string ToString()
        {
            return m_strName;
        }

        /// <summary>
        /// Uses the base hash unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

}
