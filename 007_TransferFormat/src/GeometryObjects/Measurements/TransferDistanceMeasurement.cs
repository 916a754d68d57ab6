/*
 * Distance measurement that adds no state of its own: copying, print preparation and merging each
 * pass straight to TransferMeasurementBase.
 */
using System;
using TransferFormat.ContentType;

namespace TransferFormat.GeometryObjects.Measurements
{
  /// <summary>
  /// This class represents a measurement of a distance.
  /// </summary>
  [Serializable]
  public class TransferDistanceMeasurement:TransferMeasurementBase
  {
    #region Constructor

    public TransferDistanceMeasurement()
    {
    }

    #endregion

    #region Copy

    public override ExerciseElement Copy()
    {
      // The concrete type is created here so that the base DoCopy fills a distance measurement.
      TransferDistanceMeasurement oCopy = new TransferDistanceMeasurement();
      DoCopy(oCopy);
      return oCopy;
    }

    protected void DoCopy(TransferDistanceMeasurement oCopy)
    {
      base.DoCopy(oCopy);
    }
    #endregion 

    #region Print
    /// <summary>
    /// Makes no print changes beyond the base ones.
    /// </summary>
    public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
    {
      base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
    }
    #endregion

    #region Merge

    public override void Merge(ExerciseElement oMergeobject)
    {
      // The as-cast turns a merge object of any other type into null, which DoMerge rejects with
      // ArgumentNullException.
      this.DoMerge(oMergeobject as TransferDistanceMeasurement);
    }

    protected void DoMerge(TransferDistanceMeasurement oMergeobject)
    {
      if (oMergeobject == null)
        throw new ArgumentNullException("oMergeobject");

      base.DoMerge(oMergeobject);
    }
    #endregion

  }
}
