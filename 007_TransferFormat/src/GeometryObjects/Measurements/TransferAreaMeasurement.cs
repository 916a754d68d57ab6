using System;
using System.Xml.Serialization;
using TransferFormat.ContentType;
namespace TransferFormat.GeometryObjects.Measurements
{
    /// <summary>
    /// Stellt ein Messobjekt dar, mit dem die Fläche von bestimmten GeometryFigures
    /// berechnet wird.
    /// </summary>
    [Serializable]
    public class TransferAreaMeasurement : TransferMeasurementBase
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public TransferAreaMeasurement()
            : base()
        {
            // Area measurements always start with no offset, whatever the base constructor sets.
            this.Offset = new System.Windows.Point(0,0);
        }

        #region interface impplementation

        /// <summary>
        /// Creates a identical copy of the object instance.
        /// </summary>
        /// <returns>
        /// The new object instance.
        /// </returns>
        public override ExerciseElement Copy()
        {
            TransferAreaMeasurement oRet = new TransferAreaMeasurement();
            DoCopy(oRet);
            return oRet;
        }

        protected void DoCopy(TransferAreaMeasurement oCopy)
        {
            base.DoCopy(oCopy);
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        /// <summary>
        /// Führt eine Transformatiuon anhand eines anderen Objektes durch.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches die Transformationsinformationen enthält.</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // A merge object of another type becomes null here and is rejected by DoMerge.
            DoMerge(oMergeobject as TransferAreaMeasurement);
        }
        #endregion

        #region Public/Internal-Methods

        protected void DoMerge(TransferAreaMeasurement oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
        }

        #endregion Public/Internal-Methods

    }
}
