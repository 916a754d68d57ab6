using System;
using System.Security.Permissions;



namespace TransferFormat.GeometryObjects.Points
{
  [Serializable]
  public class TransferFreePoint : TransferPointBase
  {
    #region Konstruktor
    /// <summary>
    /// Konstruktor
    /// </summary>
    public TransferFreePoint () : base ()
    {
    }
    #endregion

    #region Copy
    /// <summary>
    /// Creates a deep copy
    /// </summary>
    /// <returns>The copied element</returns>
    public override ContentType.ExerciseElement Copy ()
    {
      TransferFreePoint oCopy = new TransferFreePoint ();

      DoCopy (oCopy);

      return (oCopy);
    }

    /// <summary>
    /// Kopieranforderung in den übergebenen ExerciseElement.
    /// </summary>
    /// <param name="oCopy">Das anzuforndernde Element</param>
    protected void DoCopy (TransferFreePoint oCopy)
    {
      base.DoCopy (oCopy);
    }
    #endregion

    #region ModifyForPrint
    /// <summary>
    /// Bereitet das Element für den Ausdruck vor.
    /// </summary>
    /// <param name="bHideSolution">Gibt an, ob Lösungen ausgeblendet werden sollen.</param>
    /// <param name="bFontcolorBlack">Schrift wird auf schwarz umgestellt.</param>
    /// <param name="ePreviewMode">Die Farben von überdruckten Flächen müssen angepasst werden. - siehe PreviewMode.</param>
    public override void ModifyForPrint (bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
    {
      base.ModifyForPrint (bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
    }
    #endregion

    #region Merge
    /// <summary>
    /// Diese virtuelle Funktion wird bei einer Übergebenen Objekterzeugung verwendet.
    /// Hier werden in Ableitungen die diesbezüglichen Werte 1-zu-1 geschrieben.
    /// </summary>
    /// <param name="oMergeobject">Das Objekt, von welchem alle Werte zu Tochter kopiert werden.</param>
    public override void Merge(ContentType.ExerciseElement oMergeobject)
    {
      DoMerge (oMergeobject as TransferFreePoint);
    }

    /// <summary>
    /// Merge überschreibt dieses Objekt mit den Werten des übergebenen Objekts.
    /// Wird verwendet, um z.B. ein Objekt wieder in den Original-Zustand zu versetzen, 
    /// wenn es im Editor geändert aber mit "Beenden ohne Speichern" geschlossen wird.
    /// </summary>
    /// <param name="oMergeobject">Das übergebene Objekt.</param>
    protected void DoMerge (TransferFreePoint oMergeobject)
    {
      if (oMergeobject == null)
      {
        throw new ArgumentNullException ("oMergeobject");
      }

      base.DoMerge (oMergeobject);
    }
    #endregion
  }
}
