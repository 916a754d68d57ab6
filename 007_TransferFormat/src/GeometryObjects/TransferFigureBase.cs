/*
 * Base for geometric figures: each one holds a list of figures it depends on, a solution flag,
 * student visibility, a dependents count and an optional per-figure permission for students to
 * change author figures. Marking a figure as part of the solution hides it from students through
 * the virtual IsVisibleForStudent setter. Copies duplicate the dependency figures recursively,
 * while merges adopt the merge source's dependency objects in a new list. Print preparation hides
 * student-invisible figures when solutions are hidden and repeats this for every dependency.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Reflection.Emit;
using TransferFormat.Tools;
using TransferFormat.ContentType;
using log4net.Util;
using TransferFormat.Freehand;

namespace TransferFormat.GeometryObjects
{
	/// <summary>
	/// Base class of all geometric transfer figures, holding the figures they depend on
	/// </summary>
	[Serializable]
    [XmlInclude(typeof(GeometryObjects.Points.TransferPointBase))]
    [XmlInclude(typeof(GeometryObjects.Measurements.TransferMeasurementBase))]
    [XmlInclude(typeof(GeometryObjects.Lines.TransferLineBase))]
    [XmlInclude(typeof(GeometryObjects.Shapes.TransferPolygonBase))]
    [XmlInclude(typeof(GeometryObjects.Circles.TransferCircleBase))]
    [XmlInclude(typeof(GeometryObjects.Measurements.TransferAngleArc))]
    public abstract class TransferFigureBase : ExerciseElement
	{
        private List<TransferFigureBase> m_oDependencies = new List<TransferFigureBase>();
        protected bool m_bIsPartOfSolution;
        protected bool m_bIsVisibleForStudent = true;
        protected int m_iDependentsCount = 0;

		[XmlArray(Order = 1)]
        public List<TransferFigureBase> Dependencies
		{
            get
            { 
                return m_oDependencies;
            }
            set 
            {
                m_oDependencies = value;
                OnPropertyChanged("Dependencies");
            }
        }

		[XmlElement(Order = 2)]
		public bool IsPartOfSolution
        {
            get
            {
                return m_bIsPartOfSolution;
            }
            set
            {
                m_bIsPartOfSolution = value;
                OnPropertyChanged("IsPartOfSolution");
                // Visibility follows the flag: setting it to true makes the figure invisible to
                // students, which in LinedShapeBase also switches the figure to the dotted line
                // style.
                IsVisibleForStudent = !m_bIsPartOfSolution;
            }
        }

		[XmlElement(Order = 3)]
		public virtual bool IsVisibleForStudent
        {
            get
            {
                return m_bIsVisibleForStudent;
            }
            set
            {
                m_bIsVisibleForStudent = value;
                OnPropertyChanged("IsVisibleForStudent");
            }
        }

		[XmlIgnore]
		public virtual int DependentsCount
        {
            get
            {
                return m_iDependentsCount;
            }
            set
            {
                m_iDependentsCount = value;
                OnPropertyChanged("DependentsCount");
            }
        }

		[XmlElement(Order = 4)]
		public bool StudentCanChangeAuthorFigure
		{
			get
			{
				// An explicit value wins; otherwise the figure follows the exercise's
				// StudentCanMoveAuthorFigures, and the result is false when no GeometryExercise is
				// attached. Because XML serialization reads this getter, a fallback result is
				// written out and becomes an explicit value when read back.
				if (m_bStudentCanChangeAuthorFigure.HasValue)
					return m_bStudentCanChangeAuthorFigure.Value;
				else
				{
					GeometryExercise oExercise = Exercise as GeometryExercise;
					return oExercise != null && oExercise.StudentCanMoveAuthorFigures;
				}
			}
			set
			{
				m_bStudentCanChangeAuthorFigure = value;
				OnPropertyChanged("StudentCanChangeAuthorFigure");
			}
		}
		private bool? m_bStudentCanChangeAuthorFigure = null;

		protected TransferFigureBase()
        {

		}

		public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
		{
		}

        protected void DoCopy(TransferFigureBase oCopy)
        {
            base.DoCopy(oCopy);
            // Fields are written directly so that the IsPartOfSolution setter cannot reset the
            // copy's visibility.
            oCopy.m_bIsVisibleForStudent = m_bIsVisibleForStudent;
            oCopy.m_bIsPartOfSolution = m_bIsPartOfSolution;
            oCopy.m_iDependentsCount = m_iDependentsCount;
			oCopy.m_bStudentCanChangeAuthorFigure = m_bStudentCanChangeAuthorFigure;

            List<TransferFigureBase> oDependenciesList = new List<TransferFigureBase>();
            foreach (TransferFigureBase oFigure in this.Dependencies)
            {
                    // Each dependency is copied with its own Copy, which copies its dependencies
                    // in turn, so a figure shared by two dependencies becomes two separate copies.
                    oDependenciesList.Add(oFigure.Copy() as TransferFigureBase);
            }
            oCopy.Dependencies = oDependenciesList;
        }

		protected void DoMerge(TransferFigureBase oMergeobject)
		{
			if (oMergeobject == null)
				throw new ArgumentNullException("oMergeobject");

			base.DoMerge(oMergeobject);
            // IsPartOfSolution is merged before visibility, as its setter resets visibility to the
            // opposite of the new value.
			if (oMergeobject.m_bIsPartOfSolution != m_bIsPartOfSolution)
				IsPartOfSolution = oMergeobject.m_bIsPartOfSolution;
            if (oMergeobject.m_bIsVisibleForStudent != m_bIsVisibleForStudent)
                IsVisibleForStudent = oMergeobject.m_bIsVisibleForStudent;
            if (oMergeobject.m_iDependentsCount != m_iDependentsCount)
                DependentsCount = oMergeobject.m_iDependentsCount;
			if (oMergeobject.m_bStudentCanChangeAuthorFigure != m_bStudentCanChangeAuthorFigure)
			{
				// Set through the field because the property setter takes a plain bool and cannot
				// store the null that means "follow the exercise".
				m_bStudentCanChangeAuthorFigure = oMergeobject.m_bStudentCanChangeAuthorFigure;
				OnPropertyChanged("StudentCanChangeAuthorFigure");
			}

			// The list is new, but it holds the merge source's figure objects themselves rather
			// than copies.
			List<TransferFigureBase> oDependencies = new List<TransferFigureBase>();
			foreach (TransferFigureBase oFigure in oMergeobject.Dependencies)
				oDependencies.Add(oFigure);
			Dependencies = oDependencies;
		}


        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            if (bHideSolution)
            {
                // With solutions hidden, figures that are not visible to students are made
                // invisible for printing.
                if (!this.IsVisibleForStudent)
                    this.Visible = false;
            }
            if (this.Dependencies != null)
            {
                // Dependencies are prepared with the same settings, so a figure reached through
                // several dependents is processed once for each path.
                foreach (TransferFigureBase oFigureBase in this.Dependencies)
                {
                    oFigureBase.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
                }
            }
        }   
	}
}
