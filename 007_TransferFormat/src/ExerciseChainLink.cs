/*
 * LO-2736
 * Die ExerciseChainLink besteht aus drei Übungen; 
 * zwei dieser Übungen (IntroductionPage; FeedbackPage) sind optional.
 * Es muss mindestens eine Übung in der ExerciseChainLink enthalten sein; alle weiteren Übungen sind optional.
 * 
 * */

using System;
using System.IO.Packaging;
using TransferFormat.Freehand;
using System.Windows;
using TransferFormat.ContentType;
using TransferFormat.EmbeddedBitmap;
using System.Xml.Serialization;
using System.ComponentModel;
using TransferFormat.GeometryObjects;

namespace TransferFormat
{
    /// <summary>
    /// LO-2736 ExerciseChainLink: introduction + exercise + feedback.
    /// IntroductionPage and FeedbackPage are optional.
    /// </summary>
    [Serializable]
    public class ExerciseChainLink : INotifyPropertyChanged, IDisposable, IComparable
    {

        #region constructors

        /// <summary>
        /// Leaves all pages null. Exercise must be assigned before GetExerciseType, the resource
        /// methods or Copy are called, because they use it without a null check.
        /// </summary>
        public ExerciseChainLink()
        {
        }

        /// <summary>
        /// Fields are assigned directly and bypass the setters, so no notification is raised. The
        /// forwarding handlers are not attached to these pages either; their changes are passed on
        /// only if the pages are later assigned through the properties.
        /// </summary>
        public ExerciseChainLink(FreehandExercise oIntroductionPage, Exercise oExercise, GeometryExercise oFeedback) : this()
        {
            m_oFeedbackPage = oFeedback;
            m_oIntroductionPage = oIntroductionPage;
            m_oExercise = oExercise;
        }

        #endregion constructors

        #region event handling

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the event to a local first means a handler removed between the null check and
        /// the call cannot cause a null reference.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            PropertyChangedEventHandler oEventHandler = PropertyChanged;
            if (oEventHandler != null)
            {
                oEventHandler(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        #endregion event handling

        /// <summary>
        /// Delegates to the main exercise; the optional pages do not affect the type.
        /// </summary>
        public ExerciseType GetExerciseType()
        {
            return m_oExercise.GetExerciseType();
        }

        /// <summary>
        /// Visits the pages in the order introduction, exercise, feedback, and skips absent
        /// optional pages.
        /// </summary>
        public void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage)
        {
            if (m_oIntroductionPage != null)
            {
                m_oIntroductionPage.CopyResourcesToTemp(oExerciseChain, oPackage);
            }

            m_oExercise.CopyResourcesToTemp(oExerciseChain, oPackage);

            if (m_oFeedbackPage != null)
            {
                m_oFeedbackPage.CopyResourcesToTemp(oExerciseChain, oPackage);
            }
        }


        /// <summary>
        /// Every present page is asked to copy its resources even after an earlier one fails. The
        /// result is true only if all of them succeed.
        /// </summary>
        public bool CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
        {
            bool bSuccess = true;
            if (m_oIntroductionPage != null)
            {
                if (!m_oIntroductionPage.CopyResourcesToPackage(oExerciseChain, oPackage))
                {
                    bSuccess = false;
                }
            }

            if (!m_oExercise.CopyResourcesToPackage(oExerciseChain, oPackage))
            {
                bSuccess = false;
            }

            if (m_oFeedbackPage != null)
            {
                if (!m_oFeedbackPage.CopyResourcesToPackage(oExerciseChain, oPackage))
                {
                    bSuccess = false;
                }
            }
            return bSuccess;
        }




        /// <summary>
        /// Uses the same order and null handling as the copy methods.
        /// </summary>
        public void CompressResources(ExerciseChain oExerciseChain)
        {
            if (m_oIntroductionPage != null)
            {
                m_oIntroductionPage.CompressResources(oExerciseChain);
            }

            m_oExercise.CompressResources(oExerciseChain);

            if (m_oFeedbackPage != null)
            {
                m_oFeedbackPage.CompressResources(oExerciseChain);
            }
        }

        /// <summary>
        /// Optional page; may be null.
        /// </summary>
        private FreehandExercise m_oIntroductionPage;
        [XmlElement(Order = 1)]
        public FreehandExercise IntroductionPage
        {
            get
            {
                return m_oIntroductionPage;
            }
            set
            {
                // The old page is detached first, so it stops forwarding its changes into this
                // link once it is replaced.
                if (m_oIntroductionPage != null)
                {
                    m_oIntroductionPage.PropertyChanged -= m_oIntroductionPage_PropertyChanged;
                }
                m_oIntroductionPage = value;
                // The notification is raised before the new page is attached. A null value leaves
                // no page attached.
                OnPropertyChanged("IntroductionPage");
                if (m_oIntroductionPage != null)
                {
                    m_oIntroductionPage.PropertyChanged += m_oIntroductionPage_PropertyChanged;
                }
            }
        }


        /// <summary>
        /// Required page. The setter expects a non-null value, because it subscribes to the new
        /// exercise without a check.
        /// </summary>
        private Exercise m_oExercise;
        [XmlElement(Order = 2)]
        public Exercise Exercise
        {
            get
            {
                return m_oExercise;
            }
            set
            {
                if (m_oExercise != null)
                {
                    m_oExercise.PropertyChanged -= m_oExercise_PropertyChanged;
                }
                m_oExercise = value;
                OnPropertyChanged("Exercise");
                m_oExercise.PropertyChanged += m_oExercise_PropertyChanged;
            }
        }

        /// <summary>
        /// Persisted name; CompareTo also sorts by it.
        /// </summary>
        string m_strChainLinkName;
        [XmlElement(Order = 3)]
        public string ChainLinkName
        {
            get
            {
                return m_strChainLinkName;
            }
            set
            {
                m_strChainLinkName = value;
                OnPropertyChanged("ChainLinkName");
            }
        }

        /// <summary>
        /// This flag and the two opened flags are runtime state only. XmlIgnore keeps them out of
        /// the XML, and Copy does not carry them over.
        /// </summary>
        bool m_bContainsHiddenElements;

        [XmlIgnore]
        public bool ContainsHiddenElements  
        {
            get
            {
                return m_bContainsHiddenElements;
            }
            set
            {
                m_bContainsHiddenElements = value;
                OnPropertyChanged("ContainsHiddenElements");
            }
        }


        bool m_bIntroductionWasOpened;
        [XmlIgnore]
        public bool IntroductionWasOpened
        {
            get
            {
                return m_bIntroductionWasOpened;
            }
            set
            {
                m_bIntroductionWasOpened = value;
                OnPropertyChanged("IntroductionWasOpened");
            }
        }

        bool m_bFeedbackWasOpened;
        [XmlIgnore]
        public bool FeedbackWasOpened
        {
            get
            {
                return m_bFeedbackWasOpened;
            }
            set
            {
                m_bFeedbackWasOpened = value;
                OnPropertyChanged("FeedbackWasOpened");
            }
        }


        private GeometryExercise m_oFeedbackPage;
        [XmlElement(Order = 4)]
        public GeometryExercise FeedbackPage
        {
            get
            {
                return m_oFeedbackPage;
            }
            set
            {
                if (m_oFeedbackPage != null)
                {
                    m_oFeedbackPage.PropertyChanged -= m_oFeedbackPage_PropertyChanged;
                }
                m_oFeedbackPage = value;
                // Change notification is raised only when the new feedback page is non-null.
                // Setting the page to null detaches the old page without a notification.
                if (m_oFeedbackPage != null)
                {
                    OnPropertyChanged("FeedbackPage");
                    m_oFeedbackPage.PropertyChanged += m_oFeedbackPage_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Forwards a page's change with the page name as a prefix, so property X changing on the
        /// exercise is raised as "Exercise.X". The other two handlers do the same for their pages.
        /// </summary>
        void m_oExercise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Exercise." + e.PropertyName);
        }

        void m_oIntroductionPage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IntroductionPage." + e.PropertyName);
        }

        void m_oFeedbackPage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("FeedbackPage." + e.PropertyName);
        }

        /// <summary>
        /// SuppressFinalize skips finalization because the cleanup has already run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the introduction page and the exercise are detached, disposed and cleared
                // here; the feedback page is left unchanged.
                if (m_oIntroductionPage != null)
                {
                    m_oIntroductionPage.PropertyChanged -= m_oIntroductionPage_PropertyChanged;
                    m_oIntroductionPage.Dispose();
                    m_oIntroductionPage = null;
                }
                if (m_oExercise != null)
                {
                    m_oExercise.PropertyChanged -= m_oExercise_PropertyChanged;
                    m_oExercise.Dispose();
                    m_oExercise = null;
                }
            }
        }

        /// <summary>
        /// Comparable implementation
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Orders links by ChainLinkName using culture-sensitive string comparison. Any other
            // object, or null, gets -1, so this link sorts before it.
            ExerciseChainLink oOther = obj as ExerciseChainLink;
            if (oOther != null)
            {
                return ChainLinkName.CompareTo(oOther.ChainLinkName);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        /// <returns></returns>
        public ExerciseChainLink Copy()
        {
            // Copies each page with its own Copy method; besides the pages, only the name is
            // carried over. The copy is built through the constructor, so its forwarding handlers
            // are not attached.
            ExerciseChainLink oCopy = new ExerciseChainLink((m_oIntroductionPage != null) ? (m_oIntroductionPage.Copy() as FreehandExercise) : null, m_oExercise.Copy(), (m_oFeedbackPage != null) ? (m_oFeedbackPage.Copy() as GeometryExercise) : null);
            oCopy.m_strChainLinkName = m_strChainLinkName;
            return oCopy;
        }

        /// <summary>
        /// Returns a copy of this object without content (exercises)
        /// </summary>
        /// <returns></returns>
        public ExerciseChainLink CopyWithoutContent()
        {
            // Carries only the name; all pages stay null.
            ExerciseChainLink oCopy = new ExerciseChainLink();
            oCopy.m_strChainLinkName = m_strChainLinkName;
            return oCopy;
        }

        /// <summary>
        /// LO-2788 der CustomSerialization-Mechanismus deserialisiert die Übungen, ruft hier 
        /// die OnAfterDeserialize-Methode jeder Übung auf, sofern diese implementiert ist
        /// diese Methode kümmert sich auch um die Deserialisierung von firstXY-Strings
        /// </summary>
        public void OnAfterDeserialize()
        {
            // Runs each present page's post-deserialization step in the order introduction,
            // exercise, feedback. Unlike the resource methods, this one also accepts a null
            // exercise.
            if (m_oIntroductionPage != null)
            {
                m_oIntroductionPage.OnAfterDeserialize();
            }

            if (m_oExercise != null)
            {
                m_oExercise.OnAfterDeserialize();
            }

            if (m_oFeedbackPage != null)
            {
                m_oFeedbackPage.OnAfterDeserialize();
            }
        }
    }
}
