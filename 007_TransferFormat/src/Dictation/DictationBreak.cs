/*
 * DictationBreak holds one section of a dictation: a number, a description and a break time, and
 * it raises property-change notifications so that bound views refresh. Setting Number also
 * notifies NumberString, and setting BreakTime, or its serialized form, also notifies
 * BreakTimeString, so the derived strings stay current. XML serialization stores Description and
 * the break time as raw ticks through BreakTimeForSerialization, while Number is ignored. Copy
 * fills a new instance field by field without raising events, and Merge goes through the setters
 * so that only changed values notify.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.ComponentModel;
using log4net;

namespace TransferFormat.Dictation
{
    [Serializable]
    public class DictationBreak : INotifyPropertyChanged, IDisposable
    {
        #region Mitglieder

        /// <summary>
        /// -1 marks an unnumbered break, and NumberString turns any value of zero or below into an
        /// empty string.
        /// </summary>
        private int m_iNumber = -1;

        private string m_strDescription = "Abschnitt";

        private TimeSpan m_oBreakTime = new TimeSpan(0);

        #endregion

        public DictationBreak()
        { 
        }

        [XmlIgnore]
        public Int32 Number
        {
            get
            {
                return m_iNumber;
            }

            set
            {
                m_iNumber = value;
                OnPropertyChanged("Number");
                OnPropertyChanged("NumberString");
            }
        }

        [XmlIgnore]
        public String NumberString
        {
            get
            {
                string breakNumberString = string.Empty;

                // Only positive numbers get a label, so 3 gives "3." while 0 or -1 give "".
                if (m_iNumber > 0)
                {
                    breakNumberString = m_iNumber.ToString() + ".";
                }

                return breakNumberString;
            }
        }

        [XmlElement(Order = 1)]
        public String Description
        {
            get
            {
                return m_strDescription;
            }

            set
            {
                m_strDescription = value;
                OnPropertyChanged("Description");
            }
        }

        [XmlElement(Order = 2)]
        public Int64 BreakTimeForSerialization
        {
            get
            {
                // Ticks round-trip exactly, because the setter below rebuilds the same TimeSpan
                // from them and notifies both BreakTime and BreakTimeString.
                return this.m_oBreakTime.Ticks;
            }

            set
            {
                this.m_oBreakTime = new TimeSpan(value);
                OnPropertyChanged("BreakTime");
                OnPropertyChanged("BreakTimeString");
            }
        }

        [XmlIgnore]
        public System.TimeSpan BreakTime
        {
            get
            {
                return this.m_oBreakTime;
            }

            set
            {
                this.m_oBreakTime = value;
                OnPropertyChanged("BreakTime");
                OnPropertyChanged("BreakTimeString");
            }
        }

        [XmlIgnore]
        public String BreakTimeString
        {
            get
            {
                // Only the Minutes and Seconds components are shown, so hours drop out: a break
                // time of 1:02:05 displays as "2:05", and 0:00:07 as "0:07".
                string strBreakTime = string.Format("{0:d}:{1:d2}",
                    m_oBreakTime.Minutes, m_oBreakTime.Seconds);

                return strBreakTime;
            }
        }

        #region INotifyPropertyChanged Member

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string strObjectName)
        {
            // With no subscribers the event is null, so the notification is skipped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
        #endregion

        #region IDisposable Member

        private bool disposed = false;

        protected bool Disposed
        {
            get
            {
                return disposed;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag is the only state this class tracks for disposal, so repeated calls, including
        /// the finalizer's call with false, change nothing further.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~DictationBreak()
        {
            Dispose(false);
        }
        #endregion

        #region ICopyable<DictationBreak> Member

        public DictationBreak Copy()
        {
            DictationBreak oCopyObject = new DictationBreak();
            DoCopy(oCopyObject);
            return oCopyObject;
        }

        protected void DoCopy(DictationBreak oCopy)
        {
            // Fields are copied directly, so the new instance raises no events and keeps the same
            // number, even though it is a separate break.
            oCopy.m_iNumber = this.m_iNumber;
            oCopy.m_strDescription = this.m_strDescription;
            oCopy.m_oBreakTime = this.m_oBreakTime;
        }
        #endregion

        #region IModifyForPrint Member

        /// <summary>
        /// Modifies the current instance of the dictation break so that it can be properly printed on a black and white printer.
        /// </summary>
        /// <param name="bHideSolution">true if the solution is hidden, false if not</param>
        /// <param name="bHideBackground">true if the background is hidden, false if not</param>
        public void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack)
        {
        }
        #endregion

        #region IMergeExercise<DictationBreak> Member
        public void Merge(DictationBreak oMergeobject)
        {
            DoMerge(oMergeobject);
        }

        protected void DoMerge(DictationBreak oMergeobject)
        {
            if (oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");
            
            // Each value is assigned through its property only when it differs, so merging an
            // identical break raises no notifications, and a changed number also refreshes
            // NumberString.
            if (oMergeobject.m_iNumber != m_iNumber)
                this.Number = oMergeobject.m_iNumber;

            if (!string.Equals(oMergeobject.m_strDescription, m_strDescription))
                Description = oMergeobject.m_strDescription;

            // Break times are compared by Ticks, the same unit that is serialized, so equal
            // durations never count as a change.
            if (oMergeobject.m_oBreakTime.Ticks != m_oBreakTime.Ticks)
                this.BreakTime = new TimeSpan(oMergeobject.m_oBreakTime.Ticks);
        }
        #endregion

        // Der logger
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
