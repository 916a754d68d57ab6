using System;



namespace TransferFormat.GeometryObjects.Lines
{
  [Serializable]
  public class TransferParallelLine : TransferLineBase
  {
    /// <summary>Standard-Konstruktor</summary>
    public TransferParallelLine () : base ()
    {
    }

    /// <summary>
    /// Creates a copy and returns it.
    /// </summary>
    /// <returns>Die Kopie</returns>
    public override ContentType.ExerciseElement Copy ()
    {
      TransferParallelLine oCopy = new TransferParallelLine ();

      DoCopy (oCopy);

      return (oCopy);
    }

    /// <summary>
    /// Kopieranforderung in den übergebenen ExerciseElement.
    /// </summary>
    /// <param name="oCopy">Das anzuforndernde Element</param>
    protected void DoCopy (TransferParallelLine oCopy)
    {
      base.DoCopy (oCopy);
    }

    /// <summary>
    /// Bereitet das Element für den Ausdruck vor.
    /// </summary>
    /// <param name="bHideSolution">Gibt an, ob Lösungen ausgeblendet werden sollen.</param>
    /// <param name="bFontcolorBlack">Schrift wird auf schwarz umgestellt.</param>
    /// <param name="ePreviewMode">Die Farben von überdruckten Flächen müssen angepasst werden. - siehe PreviewMode.</param>
    public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
    {
      base.ModifyForPrint (bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
    }

    /// <summary>
    /// Diese virtuelle Funktion wird bei einer Übergebenen Objekterzeugung verwendet.
    /// Hier werden in Ableitungen die diesbezüglichen Werte 1-zu-1 geschrieben.
    /// </summary>
    /// <param name="oMergeobject">Das Objekt, von welchem alle Werte zu Tochter kopiert werden.</param>
    public override void Merge(ContentType.ExerciseElement oMergeobject)
    {
      DoMerge (oMergeobject as TransferParallelLine);
    }

    /// <summary>
    /// Merge überschreibt dieses Objekt mit den Werten des übergebenen Objekts.
    /// Wird verwendet, um z.B. ein Objekt wieder in den Original-Zustand zu versetzen, 
    /// wenn es im Editor geändert aber mit "Beenden ohne Speichern" geschlossen wird.
    /// </summary>
    /// <param name="oMergeobject">Das übergebene Objekt.</param>
    protected void DoMerge(TransferParallelLine oMergeobject)
    {
      if (oMergeobject == null)
      {
        throw new ArgumentNullException ("oMergeobject");
      }

      base.DoMerge (oMergeobject);
    }
  }
}
