using System;
using TransferFormat.ContentType;

namespace TransferFormat.GeometryObjects.Points
{
    /// <summary>
    /// Enthält einen Punkt, der an einem Strahl gespiegelt wird.
    /// </summary>
    [Serializable]
    public class TransferReflectionPoint : TransferPointBase
    {
        #region public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TransferReflectionPoint"/> class.
        /// </summary>
        public TransferReflectionPoint()
        {
        }
        #endregion

        #region DeepCopy
        /// <summary>
        /// Erzeugt eine Kopie dieses Objekts.
        /// </summary>
        /// <returns>
        /// Die Kopie.
        /// </returns>
        public override ExerciseElement Copy()
        {
            // Each subclass creates its own type and then chains to the base copy so that the base
            // fields are carried over.
            TransferReflectionPoint oExerciseElementCopy = new TransferReflectionPoint();
            DoCopy(oExerciseElementCopy);
            return oExerciseElementCopy;
        }

        /// <summary>
        /// Führt das tatsächliche Kopieren durch.
        /// </summary>
        /// <param name="oCopy">Das kopierte Objekt.</param>
        protected void DoCopy(TransferReflectionPoint oCopy)
        {
            base.DoCopy(oCopy);
        }
        #endregion

        #region PrintPreview
        /// <summary>
        /// Modifiziert ein Objekt für die Druckvorschau entsprechend der Angaben im Objekt <see cref="FlagSettings.PreviewFlagsObject"/>
        /// </summary>
        /// <param name="bHideSolution">Schalter zum Anzeigen der Lösung.</param>
        /// <param name="bHideBackground">Schalter zum Anzeigen des Hintergrunds.</param>
        /// <param name="bFontcolorBlack">Schalter zum schwarz Färben der Schriftfarbe.</param>
        /// <param name="ePreviewMode">Die Einstellung, in welcher die Druckvorschau laufen soll.</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }
        #endregion

        #region Merge
        /// <summary>
        /// Übernimmt die Inhalte eines anderen Exercise-Objekts.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, von dem die Exercise-Inhalte übernommen werden sollen.</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // Merging with an object of another type turns into null through "as" and thus throws
            // ArgumentNullException.
            DoMerge(oMergeobject as TransferReflectionPoint);
        }

        /// <summary>
        /// Führt das tatsächliche Mergen durch.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, von dem die Exercise-Inhalte übernommen werden sollen.</param>
        protected void DoMerge(TransferReflectionPoint oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            base.DoMerge(oMergeobject);
        }
        #endregion
    }
}
