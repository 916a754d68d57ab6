using System;
using System.Windows;
using System.Windows.Media;
using System.IO.Packaging;
using System.Windows.Controls;

using Talsara.Services.Tools;
using System.Windows.Markup;
using System.Xml;


namespace TransferFormat.ContentType
{
  /// <summary>
  /// Diese Klasse ist die Basis für alle anzeigenden Elemente
  /// </summary>
  [Serializable]
  [System.Xml.Serialization.XmlInclude(typeof(DisplayText))]
  [System.Xml.Serialization.XmlInclude(typeof(SeperatorLineElement))]
  [System.Xml.Serialization.XmlInclude(typeof(TransferFormat.ContentType.Matrix.MatrixElement))]
  [System.Xml.Serialization.XmlInclude(typeof(Video))]
  [System.Xml.Serialization.XmlInclude(typeof(XpsElement))]
  [System.Xml.Serialization.XmlInclude(typeof(Picture))]
  [System.Xml.Serialization.XmlInclude(typeof(Sound))]
  [System.Xml.Serialization.XmlInclude(typeof(TransferFormat.ContentType.Matrix.MatrixLineElement))]
  [System.Xml.Serialization.XmlInclude(typeof(TransferFormat.ContentType.Matrix.MatrixCellElement))]
  public abstract class DisplayElement : ExerciseElement, IDropable
  {
    /// <summary>
    /// Kopieranforderung in den übergebenen ExerciseElement.
    /// </summary>
    /// <param name="oCopy">Das anzuforndernde Element</param>
    protected void DoCopy(DisplayElement oCopy)
    {
      base.DoCopy(oCopy);
    }

    /// <summary>
    /// Bereitet das Element für den Ausdruck vor.
    /// </summary>
    /// <param name="bHideSolution">Gibt an, ob Lösungen ausgeblendet werden sollen.</param>
    /// <param name="bFontcolorBlack">Schrift wird auf schwarz umgestellt.</param>
    /// <param name="ePreviewMode">Die Farben von überdruckten Flächen müssen angepasst werden. - siehe PreviewMode.</param>
    public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
    {
      base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
    }

    /// <summary>
    /// Merge überschreibt dieses Objekt mit den Werten des übergebenen Objekts.
    /// Wird verwendet, um z.B. ein Objekt wieder in den Original-Zustand zu versetzen, 
    /// wenn es im Editor geändert aber mit "Beenden ohne Speichern" geschlossen wird.
    /// </summary>
    /// <param name="oMergeobject">Das übergebene Objekt.</param>
    protected void DoMerge(DisplayElement oMergeobject)
    {
      if (oMergeobject == null)
      {
        throw new ArgumentNullException("oMergeobject");
      }

      base.DoMerge(oMergeobject);
    }
  }
}
