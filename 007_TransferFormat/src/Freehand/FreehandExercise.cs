/*
 * Exercise whose content is a free collection of exercise elements plus a snap-to-grid flag. The
 * collection is observed, so any change to it raises a change notification for ExerciseElements on
 * the exercise. Resource handling, deserialization follow-up, printing, copying, disposal and the
 * format passes each forward the call to every element, and most of them run the base exercise
 * step first. The exercise has no work instruction: that property reads null, HasWorkInstruction
 * reads false, and writes to either are ignored.
 */
using System;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Documents;
using System.Windows;
using System.IO.Packaging;
using System.IO;

namespace TransferFormat.Freehand
{
    [Serializable]
    [XmlInclude(typeof(GeometryExercise))]
    public class FreehandExercise : Exercise
    {
        ObservableCollection<ExerciseElement> m_oExerciseElements;
        private bool m_bSnapToGrid;

        /// <summary>
        /// This parameterless constructor, which XmlSerializer needs, starts with an empty temp
        /// path.
        /// </summary>
        public FreehandExercise()
            : this(string.Empty)
        {

        }

        public FreehandExercise(string strTempPath) : base(strTempPath)
        {
            // The collection is created and observed here, so ExerciseElements is not null right
            // after construction.
            m_oExerciseElements = new ObservableCollection<ExerciseElement>();
            m_oExerciseElements.CollectionChanged += new NotifyCollectionChangedEventHandler(m_oExerciseElements_CollectionChanged);
        }

        [XmlElement(Order=1)]
        public ObservableCollection<ExerciseElement> ExerciseElements
        {
            get { return m_oExerciseElements; }
            // The handler is removed from the old collection and attached to the new one, so only
            // the current collection raises notifications. A null value leaves no collection
            // observed.
            set { 
                if(m_oExerciseElements != null){
                    m_oExerciseElements.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oExerciseElements_CollectionChanged);
                }
                    m_oExerciseElements = value ;
                OnPropertyChanged("ExerciseElements");
                if (m_oExerciseElements != null)
                {
                    m_oExerciseElements.CollectionChanged += new NotifyCollectionChangedEventHandler(m_oExerciseElements_CollectionChanged);
                }

            }
        }

        /// <summary>
        /// Reports every add, remove, move or reset in the collection as a change of the whole
        /// ExerciseElements property.
        /// </summary>
        void m_oExerciseElements_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("ExerciseElements");
        }
        [XmlIgnore]
        public override FlowDocument WorkInstruction
        {
            get{return null;}
            set{}
        }
        [XmlIgnore]
        public override bool HasWorkInstruction
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        [XmlElement(Order=2)]
        public bool SnapToGrid
        {
            get { return m_bSnapToGrid; }
            set { 
                m_bSnapToGrid = value;
                OnPropertyChanged("SnapToGrid");
            }
        }


        public override ExerciseType GetExerciseType()
        {
            return new ExerciseType(this.GetType().ToString(), new Version(1, 1, 0, 0));
        }

        public override void CompressResources(ExerciseChain oExerciseChain)
        {
            // Elements are compressed with the limits 900 and 600 as absolute sizes with Fill.
            // Overlay elements use the same limits as relative sizes with Uniform.
            foreach (var oExerciseElement in m_oExerciseElements)
            {
                oExerciseElement.CompressResources(oExerciseChain, 900, 600, SizeKind.Absolute, System.Windows.Media.Stretch.Fill);
            }
            foreach (var oExerciseElement in OverlayElements)
            {
                oExerciseElement.CompressResources(oExerciseChain, 900, 600, SizeKind.Relative, System.Windows.Media.Stretch.Uniform);
            }
            // The background is compressed only when its Uri is set and names an existing local
            // file. It uses 1280 by 1024 with Fill, and CompressImage receives the field by ref,
            // so it can replace the stored Uri.
            if (BackgroundUri != null && File.Exists(BackgroundUri.LocalPath))
            {
                CompressImage(ref m_oBackgroundUri, m_strTempPath, 1280, 1024, System.Windows.Media.Stretch.Fill);
            }
        }

        public override bool CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
        {
            // Every element is tried even after a failure. The result is false when the base step
            // or any element fails.
            bool bResult = base.CopyResourcesToPackage(oExerciseChain, oPackage);
            foreach (var oExerciseElement in m_oExerciseElements)
            {
                if (!oExerciseElement.CopyResourcesToPackage(oExerciseChain, oPackage))
                {
                    bResult = false;
                }
            }
            return bResult;
        }

        public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage)
        {
            base.CopyResourcesToTemp(oExerciseChain, oPackage);
            foreach (var oExerciseElement in m_oExerciseElements)
            {
                // Each element receives this exercise's temp path as its target.
                oExerciseElement.CopyResourcesToTemp(oExerciseChain, oPackage, m_strTempPath);
            }
        }

        public override void OnAfterDeserialize()
        {
            base.OnAfterDeserialize();
            // Each element is processed after the base exercise step.
            foreach (var oContentType in m_oExerciseElements)
            {
                oContentType.OnAfterDeserialize();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Resources are released only when disposing is true; a call with false does nothing,
            // including the base Dispose.
            if (disposing == true)
            {
                base.Dispose(disposing);
                if (m_oExerciseElements != null)
                {
                    IDisposable oTence;
                    foreach (var oExerciseElement in m_oExerciseElements)
                    {
                        // Only elements that implement IDisposable are disposed; the others are
                        // left as they are.
                        oTence = oExerciseElement as IDisposable;
                        if (oTence != null)
                        {
                            oTence.Dispose();
                        }
                    }
                    // After the handler is removed the field is set to null, so ExerciseElements
                    // returns null once the exercise is disposed.
                    m_oExerciseElements.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oExerciseElements_CollectionChanged);
                    m_oExerciseElements = null;
                }
            }
        }

        public override Exercise Copy()
        {
            // The copy shares the temp path, and its constructor has already created an empty,
            // observed collection.
            var oNewFreehandExercise = new FreehandExercise(this.TempPath);
            DoCopy(oNewFreehandExercise);
            return oNewFreehandExercise;
        }
        protected void DoCopy(FreehandExercise oCopy)
        {
            base.DoCopy(oCopy);
            if (m_oExerciseElements != null)
            {
                ExerciseElement oTmpExerciseElement;
                foreach (var oExerciseElement in m_oExerciseElements)
                {
                    oTmpExerciseElement = oExerciseElement.Copy();
                    // Each element is copied through its own Copy and pointed at the new exercise
                    // before it is added. Each add therefore raises a notification on the copy.
                    oTmpExerciseElement.Exercise = oCopy;
                    oCopy.m_oExerciseElements.Add(oTmpExerciseElement);
                }
            }
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            foreach (var oExerciseElement in m_oExerciseElements)
            {
                // Print changes reach each element after the base exercise has applied them.
                oExerciseElement.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            }
        }

        public override void Merge(Exercise oMergeobject)
        {
            DoMerge(oMergeobject as FreehandExercise);
        }
        /// <summary>
        /// Only the base merge runs: the elements and SnapToGrid are not merged here. A source that
        /// is not a FreehandExercise becomes null and causes the throw.
        /// </summary>
        protected void DoMerge(FreehandExercise oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
        }
        #region IGroupable Members

        public override IGroupable GetGroupableByName(string strName)
        {
            // Returns the first element that implements IGroupable and whose Name matches strName
            // exactly, using case-sensitive ordinal comparison. Returns null when no element
            // matches.
            foreach (var oExerciseElement in m_oExerciseElements)
            {
                IGroupable oGroupable = oExerciseElement as IGroupable;
                if (!object.ReferenceEquals(oGroupable, null))
                {
                    if (string.Equals(oGroupable.Name, strName))
                    {
                        return oGroupable;
                    }
                }
            }
            return null;
        }

        public override void ApplyFont(System.Windows.Media.FontFamily oFontFamily, string strFontName, Tools.ApplyStandardFormatChanges oChanges, Tools.PageType oPage)
        {
            // The font, font size, line spacing and font color passes go straight to the elements
            // without a base call. The line, scrollbar and drop target color passes below run the
            // base step first.
            foreach (var oExerciseElement in ExerciseElements)
            {
                oExerciseElement.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
            }
        }

        public override void ApplyFontSize(double dFontSize, Tools.ApplyStandardFormatChanges oChanges, Tools.PageType oPage)
        {
            foreach (var oExerciseElement in ExerciseElements)
            {
                oExerciseElement.ApplyFontSize(dFontSize, oChanges, oPage);
            }
        }

        public override void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, Tools.ApplyStandardFormatChanges oChanges, Tools.PageType oPage)
        {
            foreach (var oExerciseElement in ExerciseElements)
            {
                oExerciseElement.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
            }
        }

        public override void ApplyFontColor(System.Windows.Media.SolidColorBrush oBrush, Tools.ApplyStandardFormatChanges oChanges, Tools.PageType oPage)
        {
            foreach (var oExerciseElement in ExerciseElements)
            {
                oExerciseElement.ApplyFontColor(oBrush, oChanges, oPage);
            }
        }

        public override void ApplyLineColor(System.Windows.Media.SolidColorBrush oBrush, Tools.ApplyStandardFormatChanges oChanges, Tools.PageType oPage)
        {
            base.ApplyLineColor(oBrush, oChanges, oPage);
            foreach (var oExerciseElement in ExerciseElements)
            {
                oExerciseElement.ApplyLineColor(oBrush, oChanges, oPage);
            }
        }

        public override void ApplyScrollbarColor(System.Windows.Media.SolidColorBrush oBrush, Tools.ApplyStandardFormatChanges oChanges, Tools.PageType oPage)
        {
            base.ApplyScrollbarColor(oBrush, oChanges, oPage);
            foreach (var oExerciseElement in ExerciseElements)
            {
                oExerciseElement.ApplyScrollbarColor(oBrush, oChanges, oPage);
            }
        }

        public override void ApplyDropTargetElementColor(System.Windows.Media.SolidColorBrush oBrush, Tools.ApplyStandardFormatChanges oChanges, Tools.PageType oPage)
        {
            base.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
            foreach (var oExerciseElement in ExerciseElements)
            {
                oExerciseElement.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
            }
        }
        #endregion
    }
}
