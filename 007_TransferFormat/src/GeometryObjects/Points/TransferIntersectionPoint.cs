using TransferFormat.ContentType;
using System;
using System.Windows.Media;

namespace TransferFormat.GeometryObjects.Points
{
    /// <summary>
    /// This is an intersection point. All data and behaviour come from TransferPointBase.
    /// </summary>
    [Serializable]
    public class TransferIntersectionPoint : TransferPointBase
    {
        public TransferIntersectionPoint()
            : base() { }

        #region public 'properties
        [System.Xml.Serialization.XmlIgnore]
        public override Brush DefaultColor
        {
            // Each read creates a new, unfrozen brush, so callers never share an instance.
            get { return new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 247, 150, 70)); }
        }
        #endregion public 'properties



        #region copy
        /// <summary>
        /// erstellt eine Kopie der aktuellen Instanz
        /// </summary>
        /// <returns>eine Kopie der aktuellen Instanz</returns>
        public override ExerciseElement Copy()
        {
            TransferIntersectionPoint oCopy = new TransferIntersectionPoint();
            this.DoCopy(oCopy);
            return oCopy;
        }

        /// <summary>
        /// kopiert alle Daten von der aktuellen Instanz auf die als Parameter übergebene
        /// </summary>
        /// <param name="oCopy">die Kopie, auf die die Daten kopiert werden sollen</param>
        protected void DoCopy(TransferIntersectionPoint oCopy)
        {
            // There are no fields of its own, so copying is fully done by the base class.
            base.DoCopy(oCopy);
        }
        #endregion copy

        #region ModifyForPrint
        /// <summary>
        /// Modifiziert eine Instanz mit den entsprechenden Layout-Einstellungen
        /// (einige Objekte darin müssen ggf. ausgeblendet oder geändert werden)
        /// </summary>
        /// <param name="bHideSolution">blendet die [Lösung] aus</param>
        /// <param name="bHideBackground">blendet den Hintergrund aus</param>
        /// <param name="bFontcolorBlack">setzt alle Schriftfarben auf schwarz</param>
        /// <param name="ePreviewMode">gibt an, welcher Modus angezeigt wird</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }
        #endregion ModifyForPrint

        #region merge
        /// <summary>
        /// Methode führt die übergebene Instanz in die aktuelle Instanz
        /// </summary>
        /// <param name="oMergeobject">das zusammenzuführende Objekt</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // A merge object of another point type becomes null here and fails with an
            // ArgumentNullException.
            this.DoMerge(oMergeobject as TransferIntersectionPoint);
        }

        /// <summary>
        /// Methode führt die übergebene Instanz in die aktuelle Instanz
        /// </summary>
        /// <param name="oMergeobject">das zusammenzuführende Objekt</param>
        protected void DoMerge(TransferIntersectionPoint oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
        }
        #endregion merge
    }
}
