// Stand-in for the DynamicGeometry library (interactive geometry engine and renderer), written
// from the calls that 006 SharedElements makes (Tools/GeometryHelper*, the physical/logical
// converters). Figures keep their dependencies and dependents; dependent points compute their
// coordinates from their parents when read. Drawing on screen is not rebuilt: shapes are plain
// WPF shapes placed once.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DynamicGeometry
{
    /// <summary>
    /// A figure of a drawing with the figures it is built on and those built on it.
    /// </summary>
    public interface IFigure
    {
        IEnumerable<IFigure> Dependencies { get; set; }

        IFigureList Dependents { get; set; }

        void DisplaySelectionState(bool bSelected);
    }

    public interface IFigureList : IList<IFigure>
    {
    }

    /// <summary>
    /// List of figures; tells its owner when it changes.
    /// </summary>
    public class FigureList : Collection<IFigure>, IFigureList
    {
        internal Action Changed;
        internal Action<IFigure> Added;
        internal Action<IFigure> Removed;

        public FigureList()
        {
        }

        public FigureList(IEnumerable<IFigure> aFigures)
        {
            foreach (IFigure oFigure in aFigures)
            {
                Add(oFigure);
            }
        }

        protected override void InsertItem(int index, IFigure item)
        {
            base.InsertItem(index, item);
            if (Added != null) Added(item);
            if (Changed != null) Changed();
        }

        protected override void RemoveItem(int index)
        {
            IFigure oItem = this[index];
            base.RemoveItem(index);
            if (Removed != null) Removed(oItem);
            if (Changed != null) Changed();
        }

        protected override void SetItem(int index, IFigure item)
        {
            IFigure oOld = this[index];
            base.SetItem(index, item);
            if (Removed != null) Removed(oOld);
            if (Added != null) Added(item);
            if (Changed != null) Changed();
        }

        protected override void ClearItems()
        {
            List<IFigure> aOld = this.ToList();
            base.ClearItems();
            if (Removed != null) aOld.ForEach(Removed);
            if (Changed != null) Changed();
        }
    }

    /// <summary>
    /// Base of all figures: a WPF element that carries the figure's data, links and state.
    /// </summary>
    public abstract class FigureBase : FrameworkElement, IFigure
    {
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(
            "Visible", typeof(bool), typeof(FigureBase), new PropertyMetadata(true, OnVisibilityChanged));

        public static readonly DependencyProperty IsPartOfSolutionProperty = DependencyProperty.Register(
            "IsPartOfSolution", typeof(bool), typeof(FigureBase), new PropertyMetadata(false));

        public static readonly DependencyProperty DisplayAsHiddenProperty = DependencyProperty.Register(
            "DisplayAsHidden", typeof(bool), typeof(FigureBase), new PropertyMetadata(false, OnVisibilityChanged));

        public static readonly DependencyProperty DependentsCountProperty = DependencyProperty.Register(
            "DependentsCount", typeof(int), typeof(FigureBase), new PropertyMetadata(0));

        private IEnumerable<IFigure> m_aDependencies;
        private IFigureList m_aDependents;

        protected FigureBase()
        {
            Name = GetType().Name + NextID;
            NextID++;
            Dependents = new FigureList();
        }

        /// <summary>
        /// Number of the next figure; part of the name of every new figure.
        /// </summary>
        public static int NextID { get; set; } = 1;

        /// <summary>
        /// Data object the host keeps with the figure.
        /// </summary>
        public object Data { get; set; }

        public IEnumerable<IFigure> Dependencies
        {
            get { return m_aDependencies; }
            set { m_aDependencies = value; }
        }

        public IFigureList Dependents
        {
            get { return m_aDependents; }
            set
            {
                m_aDependents = value;
                FigureList oList = value as FigureList;
                if (oList != null)
                {
                    oList.Changed = UpdateDependentsCount;
                }
                UpdateDependentsCount();
            }
        }

        public bool IsPartOfSolution
        {
            get { return (bool)GetValue(IsPartOfSolutionProperty); }
            set { SetValue(IsPartOfSolutionProperty, value); }
        }

        internal bool IsSelected { get; private set; }

        internal bool IsPointCatcherHighlighted { get; private set; }

        internal Drawing Drawing { get; set; }

        /// <summary>
        /// The WPF shape that shows the figure on the drawing's canvas, or null.
        /// </summary>
        internal virtual Shape VisualShape
        {
            get { return null; }
        }

        public IFigure GetFigureAtIndex(int iIndex)
        {
            return Dependencies.ElementAt(iIndex);
        }

        public void DisplaySelectionState(bool bSelected)
        {
            IsSelected = bSelected;
            UpdateVisual();
        }

        public void DisplayPointCatcherState(bool bHighlighted)
        {
            IsPointCatcherHighlighted = bHighlighted;
            UpdateVisual();
        }

        /// <summary>
        /// Takes the figure off the canvas and out of the dependents of the figures it is built on.
        /// </summary>
        public void Delete()
        {
            if (Dependencies != null)
            {
                foreach (IFigure oDependency in Dependencies)
                {
                    if (oDependency != null && oDependency.Dependents != null)
                    {
                        oDependency.Dependents.Remove(this);
                    }
                }
            }
            if (VisualShape != null && Drawing != null && Drawing.Canvas != null)
            {
                Drawing.Canvas.Children.Remove(VisualShape);
            }
        }

        /// <summary>
        /// Bounding rectangle in physical (canvas) coordinates.
        /// </summary>
        public virtual Rect GetBoundingRect()
        {
            return Rect.Empty;
        }

        /// <summary>
        /// Places the shape on the canvas for the figure's current coordinates.
        /// </summary>
        internal virtual void UpdateVisual()
        {
            Shape oShape = VisualShape;
            if (oShape != null)
            {
                oShape.StrokeThickness = IsSelected || IsPointCatcherHighlighted ? 3 : 1;
                oShape.Visibility = (bool)GetValue(VisibleProperty) ? Visibility.Visible : Visibility.Collapsed;
                oShape.Opacity = (bool)GetValue(DisplayAsHiddenProperty) ? 0.3 : 1;
            }
        }

        internal Point ToPhysical(Point ptLogical)
        {
            return Drawing == null ? ptLogical : Drawing.CoordinateSystem.ToPhysical(ptLogical);
        }

        internal T DependencyAt<T>(int iIndex) where T : class
        {
            return Dependencies == null ? null : Dependencies.ElementAtOrDefault(iIndex) as T;
        }

        internal T FirstDependency<T>() where T : class
        {
            return Dependencies == null ? null : Dependencies.OfType<T>().FirstOrDefault();
        }

        private void UpdateDependentsCount()
        {
            SetValue(DependentsCountProperty, m_aDependents == null ? 0 : m_aDependents.Count);
        }

        private static void OnVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FigureBase)d).UpdateVisual();
        }
    }
}
