/*
 * Holds a series configuration (title, code, image paths, lessons, workbooks, areas and three
 * percentage thresholds) that XmlSerializer writes in the element order set by each Order
 * attribute. The scalar setters raise PropertyChanged with the property's name, while the three
 * ObservableCollection properties report their own item changes. Filename stays outside the XML.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace TransferFormat.SeriesConfiguration
{
    [Serializable()]
    public class Series : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only from the string and percentage setters; replacing a collection or setting
        /// Filename raises nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private string m_strFilename = string.Empty;
        private ObservableCollection<Lesson> m_oLessons;
        private ObservableCollection<Workbook> m_oWorkbooks;
        private ObservableCollection<Area> m_oAreas;
        private string m_strTitle = string.Empty;
        private string m_strCode = string.Empty;
        private string m_strBackgoundImage = string.Empty;
        private string m_strLogoImage = string.Empty;
        /// <summary>
        /// Default thresholds are 50, 75 and 100; the setters accept any int, so neither range nor
        /// ascending order is checked.
        /// </summary>
        private int m_iPercentBronze = 50;
        private int m_iPercentSilver = 75;
        private int m_iPercentGold = 100;

        /// <summary>
        /// Creating the collections here gives a new Series empty, non-null lists that callers can
        /// add to at once.
        /// </summary>
        public Series()
        {
            m_oLessons = new ObservableCollection<Lesson>();
            m_oWorkbooks = new ObservableCollection<Workbook>();
            m_oAreas = new ObservableCollection<Area>();
        }

        /// <summary>
        /// Once any member uses Order, XmlSerializer needs every serialized member to carry one;
        /// elements follow these numbers, not declaration order, so LogoImage is written last.
        /// </summary>
        [XmlElement(Order = 1)]
        public string Title
        {
            get { return this.m_strTitle; }
            set
            {
                m_strTitle = value;
                OnPropertyChanged("Title");
            }
        }

        [XmlElement(Order = 2)]
        public string Code
        {
            get { return this.m_strCode; }
            set
            {
                m_strCode = value;
                OnPropertyChanged("Code");
            }
        }

        [XmlElement(Order = 3)]
        public string BackgroundImage
        {
            get { return this.m_strBackgoundImage; }
            set
            {
                m_strBackgoundImage = value;
                OnPropertyChanged("BackgroundImage");
            }
        }

        /// <summary>
        /// The setter assigns whatever it is given, null included, without notification, so a
        /// binding to Lessons is not told of the swap.
        /// </summary>
        [XmlElement(Order = 4)]
        public ObservableCollection<Lesson> Lessons
        {
            get { return this.m_oLessons; }
            set { this.m_oLessons = value; }
        }

        [XmlElement(Order = 5)]
        public ObservableCollection<Workbook> Workbooks
        {
            get { return this.m_oWorkbooks; }
            set { this.m_oWorkbooks = value; }
        }

        [XmlElement(Order = 6)]
        public ObservableCollection<Area> Areas
        {
            get { return this.m_oAreas; }
            set { this.m_oAreas = value; }
        }

        [XmlElement(Order = 7)]
        public int PercentBronze
        {
            get { return this.m_iPercentBronze; }
            set
            {
                m_iPercentBronze = value;
                OnPropertyChanged("PercentBronze");
            }
        }

        [XmlElement(Order = 8)]
        public int PercentSilver
        {
            get { return this.m_iPercentSilver; }
            set
            {
                m_iPercentSilver = value;
                OnPropertyChanged("PercentSilver");
            }
        }

        [XmlElement(Order = 9)]
        public int PercentGold
        {
            get { return this.m_iPercentGold; }
            set
            {
                m_iPercentGold = value;
                OnPropertyChanged("PercentGold");
            }
        }

        [XmlElement(Order = 10)]
        public string LogoImage
        {
            get { return this.m_strLogoImage; }
            set
            {
                m_strLogoImage = value;
                OnPropertyChanged("LogoImage");
            }
        }

        /// <summary>
        /// XmlIgnore keeps the path out of the file, and the setter raises no PropertyChanged.
        /// </summary>
        [XmlIgnore()]
        public string Filename
        {
            get { return this.m_strFilename; }
            set { this.m_strFilename = value; }
        }

        /// <summary>
        /// Invokes the event only when a handler is attached, passing this Series as sender and the
        /// name each setter supplies.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
    }
}
