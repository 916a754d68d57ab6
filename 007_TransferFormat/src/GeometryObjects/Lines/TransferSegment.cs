using System;
using TransferFormat.ContentType;

namespace TransferFormat.GeometryObjects.Lines
{
    /// <summary>
    /// Enthält die Infos zu einem Liniensegment.
    /// </summary>
    [Serializable]
    public class TransferSegment : TransferLineBase
    {
        #region public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TransferSegment"/> class.
        /// </summary>
        public TransferSegment()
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
            // Creates the concrete type so that the copy keeps its runtime class, then fills it
            // through the base copy.
            TransferSegment oExerciseElementCopy = new TransferSegment();
            DoCopy(oExerciseElementCopy);
            return oExerciseElementCopy;
        }

        /// <summary>
        /// Führt das tatsächliche Kopieren durch.
        /// </summary>
        /// <param name="oCopy">Das kopierte Objekt.</param>
        protected void DoCopy(TransferSegment oCopy)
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
            // A merge object of another element type casts to null and is rejected in DoMerge.
            DoMerge(oMergeobject as TransferSegment);
        }

        /// <summary>
        /// Führt das tatsächliche Mergen durch.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, von dem die Exercise-Inhalte übernommen werden sollen.</param>
        protected void DoMerge(TransferSegment oMergeobject)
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
