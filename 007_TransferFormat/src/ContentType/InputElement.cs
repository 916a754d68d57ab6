using System;
using System.Windows;
using System.IO.Packaging;
using TransferFormat.GeometryObjects;
using TransferFormat.Tools;

using Talsara.Services.Tools;
using log4net;


namespace TransferFormat.ContentType
{
  /// <summary>
  /// Diese Klasse ist die Basis für alle Elemente, die auf Eingaben der Benutzer reagieren
  /// </summary>
  [Serializable]
  [System.Xml.Serialization.XmlInclude(typeof(TextInput))]
  [System.Xml.Serialization.XmlInclude(typeof(Diagram))]
  [System.Xml.Serialization.XmlInclude(typeof(CheckBoxInput))]
  [System.Xml.Serialization.XmlInclude(typeof(NumberInput))]
  [System.Xml.Serialization.XmlInclude(typeof(DroptargetInput))]
  [System.Xml.Serialization.XmlInclude(typeof(FreeTextInput))]
  public abstract class InputElement : ExerciseElement
  {

    /// <summary>
    /// Kopieranforderung in den übergebenen ExerciseElement.
    /// </summary>
    /// <param name="oCopy">Das anzuforndernde Element</param>
    protected void DoCopy (InputElement oCopy)
    {
      base.DoCopy(oCopy);
    }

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

    /// <summary>
    /// Merge überschreibt dieses Objekt mit den Werten des übergebenen Objekts.
    /// Wird verwendet, um z.B. ein Objekt wieder in den Original-Zustand zu versetzen, 
    /// wenn es im Editor geändert aber mit "Beenden ohne Speichern" geschlossen wird.
    /// </summary>
    /// <param name="oMergeobject">Das übergebene Objekt.</param>
    protected void DoMerge (InputElement oMergeobject)
    {
      if (oMergeobject == null)
      {
        throw new ArgumentNullException ("oMergeobject");
      }

      base.DoMerge (oMergeobject);
    }
  }
}
