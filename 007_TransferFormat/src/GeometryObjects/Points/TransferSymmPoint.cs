/*
 * A geometry point whose only behaviour of its own is its default colour, an opaque green. Copy,
 * merge and print preparation go through type-specific DoCopy and DoMerge steps to
 * TransferPointBase.
 */
using System;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.ContentType;

namespace TransferFormat.GeometryObjects.Points
{
    [Serializable]
    public class TransferSymmPoint : TransferPointBase
    {
        #region Constructor / Destructor

        /// <summary>
        /// Initialisiert das TransferSymmPoint-Objekt
        /// </summary>
        public TransferSymmPoint()
            : base()
        { }

        #endregion
        /// <summary>
        /// Gibt die Standardfarbe der Punkte zurück
        /// </summary>
        [XmlIgnore]
        public override System.Windows.Media.Brush DefaultColor
        {
            get
            {
                // Each read returns a new brush with alpha 255 and RGB 0, 176, 80, so changing one
                // point's brush never affects another point.
                return new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 176, 80));
            }
        }

        #region ICopyable Member

        /// <see cref="TransferFormat.ContentType.ExerciseElement.Copy"/>
        public override ExerciseElement Copy()
        {
            TransferSymmPoint oCopy = new TransferSymmPoint();
            // DoCopy fills the new instance, and base.DoCopy copies every property held in the
            // base class.
            DoCopy(oCopy);
            return oCopy;
        }

        /// <param name="oCopy"><see cref="TransferPointBase"/></param>
        protected void DoCopy(TransferSymmPoint oCopy)
        {
            base.DoCopy(oCopy);
        }

        #endregion

        /// <see cref="TransferFormat.ContentType.ExerciseElement.ModifyForPrint"/>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            // Nothing is changed here beyond what the base class does, since the only own value is
            // the default colour.
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        /// <see cref="TransferFormat.ContentType.ExerciseElement.Merge"/>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // The as-cast gives null for any other element type, so DoMerge throws
            // ArgumentNullException for it.
            DoMerge(oMergeobject as TransferSymmPoint);
        }

        /// <param name="oMergeobject"><see cref="TransferPointBase"/></param>
        /// <exception cref="System.ArgumentNullException">wenn oMergeobject null ist</exception>
        protected void DoMerge(TransferSymmPoint oMergeobject)
        {
            if (oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");

            // The base merge runs only after the type and null check has passed.
            base.DoMerge(oMergeobject);
        }
    }
}
