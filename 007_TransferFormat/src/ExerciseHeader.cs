/*
 * Holds one exercise's index metadata for XML serialization, with element order fixed by each
 * XmlElement Order value. Most setters store the value and raise PropertyChanged every time, even
 * when the value is unchanged. Sorting and Equals both go through CompareTo, which ranks by lesson
 * number, then area, then exercise name under the current culture. The == and != operators compare
 * references only, so two headers can be Equals-equal yet not ==. Copy builds a field-by-field
 * duplicate for use inside the assembly.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;


namespace TransferFormat
{
    /// <summary>
    /// Speichert die Daten eines Exercise-Files für die Erweiterung des Index.
    /// </summary>
    [Serializable]
    public class ExerciseHeader : IComparable, INotifyPropertyChanged
    {
        /// <summary>
        /// Name and description start as empty strings and complexity as Normal; the other fields
        /// keep their type defaults until set or deserialized.
        /// </summary>
        private string m_strExerciseName = string.Empty;
        private ComplexityFactor m_eComplexityFactor = ComplexityFactor.Normal;
        private string m_strDescription = string.Empty;
        private string m_strSeriesCode;
        private int m_iLessonnumber;
        private string m_strFileName;
        private int m_iArea;
        private bool m_bIsAdditionalExercise;
        private ModuleType m_eModuleType;
        private string m_strExerciseCLSId;

        /// <summary>
        /// Parameterless constructor that XmlSerializer needs to rebuild instances.
        /// </summary>
        public ExerciseHeader(){}

        /// <summary>
        /// Raised by OnPropertyChanged from the property setters; it stays null until a listener
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;

        /// <summary>
        /// Dateiname der Übung
        /// </summary>
        [XmlElement(Order = 1)]
        public string FileName
        {
            get { return m_strFileName; }
            set
            {
                m_strFileName = value;
                OnPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// übungsname
        /// </summary>
        [XmlElement(Order = 2)]
        public string ExerciseName
        {
            get { return m_strExerciseName; }
            set
            {
                m_strExerciseName = value;
                OnPropertyChanged("ExerciseName");
            }
        }

        /// <summary>
        /// Internet: Serie Code
        /// </summary>
        [XmlElement(Order = 3)]
        public string SeriesCode
        {
            get { return m_strSeriesCode; }
            set
            {
                m_strSeriesCode = value;
                OnPropertyChanged("SeriesCode");
            }
        }
        
        /// <summary>
        /// Erweiterung der Index: Bereichsnummer
        /// </summary>
        [XmlElement(Order = 4)]
        public int Area
        {
            get { return m_iArea; }
            set
            {
                m_iArea = value;
                OnPropertyChanged("Area");
            }
        }

        /// <summary>
        /// Erweiterung der Index: Gibt die Station oder das Kapitel an, in dem die Übung angesiedelt ist.
        /// </summary>
        [XmlElement(Order = 5)]
        public int LessonNumber
        {
            get { return m_iLessonnumber; }
            set
            {
                m_iLessonnumber = value;
                OnPropertyChanged("LessonNumber");
            }
        }

        /// <summary>
        /// Erweiterung der Index: Gibt an, ob es sich um eine Zusatzübung handelt.
        /// </summary>
        [XmlElement(Order = 6)]
        public bool IsAdditionalExercise
        {
            get { return m_bIsAdditionalExercise; }
            set
            {
                m_bIsAdditionalExercise = value;
                OnPropertyChanged("IsAdditionalExercise");
            }
        }

        /// <summary>
        /// Erweiterung der Index: Gibt die Schwierigkeitstufe (Brille) der Übung an.
        /// </summary>
        [XmlElement(Order = 7)]
        public ComplexityFactor ComplexityFactor
        {
            get { return m_eComplexityFactor; }
            set
            {
                m_eComplexityFactor = value;
                OnPropertyChanged("ComplexityFactor");
            }
        }

        /// <summary>
        /// Erweiterung der Index: Gibt den Modultyp an, für den die Übung erstellt wurde. Kann per Xslt in den anderen Typ umgewandelt werden.
        /// </summary>
        [XmlElement(Order = 8)]
        public ModuleType SavedModuleType
        {
            get { return m_eModuleType; }
            // Unlike the other setters, this one raises no PropertyChanged, so bound listeners do
            // not see changes to the module type.
            set { m_eModuleType = value; }
        }

        /// <summary>
        /// Erweiterung des Index: Gibt eine Beschreibung zur Übung an
        /// </summary>
        [XmlElement(Order = 9)]
        public string Description
        {
            get { return m_strDescription; }
            set
            {
                m_strDescription = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Die ID der Übungsklasse.
        /// </summary>
        [XmlElement(Order = 10)]
        public string CLSId
        {
            get { return m_strExerciseCLSId; }
            set
            {
                m_strExerciseCLSId = value;
                OnPropertyChanged("CLSId");
            }
        }

        /// <summary>
        /// Gibt die Temp-ID der Übung an.
        /// </summary>
        [XmlIgnore()]
        public string TempID { get; set; }

        #region IComparable Members

        /// <summary>
        /// Explicit interface implementation that forwards to the public CompareTo, so both paths
        /// order the same way.
        /// </summary>
        int IComparable.CompareTo(object value)
        {
            return CompareTo(value);
        }

        /// <summary>
        /// Orders by LessonNumber, then Area, then ExerciseName. Example: lesson 2, area 5 against
        /// lesson 2, area 3 gives 0 on lessons, then a positive result on areas, so this header
        /// sorts after the other.
        /// </summary>
        public int CompareTo(object value)
        {
            ExerciseHeader eh = value as ExerciseHeader;
            if (eh != null)
            {
                int comp = this.LessonNumber.CompareTo(eh.LessonNumber);
                if (comp == 0)
                {
                    comp = this.Area.CompareTo(eh.Area);
                    if (comp == 0)
                    {
                        // Culture-sensitive comparison, so the name order can depend on the
                        // current thread culture.
                        comp = String.Compare(this.ExerciseName, eh.ExerciseName, StringComparison.CurrentCulture);
                    }
                }
                return comp;
            }
            // Anything that is not an ExerciseHeader, null included, makes this instance rank
            // first.
            return -1;
        }

        #endregion

        #region Privates
        /// <summary>
        /// The null check skips raising the event when no listener is attached.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Two headers are equal when lesson, area and name match; file name, series code,
        /// description and the other fields are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ExerciseHeader))
            {
                return false;
            }
            return (CompareTo(obj) == 0);
        }

        /// <summary>
        /// Combines the same three fields that CompareTo uses, so headers that are Equals-equal
        /// through identical values get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return m_iLessonnumber.GetHashCode()
                    ^ m_iArea.GetHashCode()
                    ^ m_strExerciseName.GetHashCode();
        }

        /// <summary>
        /// Reference identity only, not the value comparison used by Equals; two separately loaded
        /// headers with identical data are not ==.
        /// </summary>
        public static bool operator ==(ExerciseHeader r1, ExerciseHeader r2)
        {
            return Object.ReferenceEquals(r1, r2);
        }

        public static bool operator !=(ExerciseHeader r1, ExerciseHeader r2)
        {
            return !(r1 == r2);
        }

        /// <summary>
        /// Delegates to CompareTo on r1, so r1 must not be null; a null r2 makes r1 count as
        /// smaller.
        /// </summary>
        public static bool operator <(ExerciseHeader r1, ExerciseHeader r2)
        {
            return r1.CompareTo(r2) < 0;
        }

        public static bool operator >(ExerciseHeader r1, ExerciseHeader r2)
        {
            return r1.CompareTo(r2) > 0;
        }

        /// <summary>
        /// Writes the backing fields directly, so the copy raises no PropertyChanged; TempID and
        /// event subscribers are not carried over.
        /// </summary>
        internal ExerciseHeader Copy()
        {
            return new ExerciseHeader {
                m_strSeriesCode = this.m_strSeriesCode,
                m_iLessonnumber = this.m_iLessonnumber,
                m_strExerciseName = this.m_strExerciseName,
                m_strFileName = this.m_strFileName,
                m_iArea = this.m_iArea,
                m_bIsAdditionalExercise = this.m_bIsAdditionalExercise,
                m_eComplexityFactor = this.m_eComplexityFactor,
                m_eModuleType = this.m_eModuleType,
                m_strDescription = this.m_strDescription,
                m_strExerciseCLSId = this.m_strExerciseCLSId
            };
        }
    }
    #endregion
}
