using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO.Packaging;
using TransferFormat.Tools;

using Talsara.Services;
using Talsara.Services.Tools;
using log4net;
using System.Windows.Markup;

using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace TransferFormat.ContentType
{
  /// <summary>
  /// Die Klasse in welcher ein XPS-Dokument eingebettet werden kann
  /// </summary>
  [Serializable]
  public class XpsElement : DisplayElement
  {
    /// <summary>
    /// Der Logger.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

    #region Instanzvariablen
    /// <summary>
    /// Enthält die Zeichenkette, welche einen Pfad zu der eingebetteten XPS-Datei enthält. 
    /// </summary>
    private Uri m_oXpsUri;

    /// <summary>
    /// Die zu sichernde Zeichenkette des XPS-Dateinamens
    /// </summary>
    private string m_strOriginalXpsString;

    /// <summary>
    /// Die XPS-Datei mit kompletten Pfadangaben
    /// </summary>
    private string m_strOriginalXpsPathAndFileName;

    /// <summary>
    /// Zoomstufe. Standard = 1 (100%)
    /// </summary>
    private double m_dZoom;
    #endregion

    #region XpsUri
    /// <summary>
    /// Verwaltet die Zeichenkette des URIs 
    /// </summary>
    /// <remarks>
    /// Wird von der XmlSerialisierung nicht berücksichtigt
    /// </remarks>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public Uri XpsUri
    {
      get { return m_oXpsUri; }
      set
      {
        m_oXpsUri = value;

        OriginalXpsFileName = XpsFileName;

        OnPropertyChanged ("XpsUriAsString");
        OnPropertyChanged ("XpsUri");
        OnPropertyChanged ("XpsFileName");
      }
    }

    /// <summary>
    /// Verwaltet den eigentlichen XPS Dateinamen
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 1)]
    public string XpsFileName
    {
      get
      {
        if (m_oXpsUri == null)
        {
          return null;
        }
        if (m_oXpsUri.IsAbsoluteUri == true)
        {
          return (Uri.UnescapeDataString (m_oXpsUri.Segments[m_oXpsUri.Segments.Length - 1]));
        }
        else
        {
          return (m_oXpsUri.OriginalString.Replace (ExerciseChain.ResourcePath, ""));
        }
      }
      set
      {
        m_oXpsUri = new Uri (ExerciseChain.ResourcePath + value, UriKind.Relative);

        OriginalXpsFileName = value;

        OnPropertyChanged ("XpsUriAsString");
        OnPropertyChanged ("XpsUri");
        OnPropertyChanged ("XpsFileName");
      }
    }


    /// <summary>
    /// Verwaltet die Zeichenkette des URIs als Zeichenkette.
    /// </summary>
    /// <remarks>
    /// Wird von der XmlSerialisierung nicht berücksichtigt.
    /// </remarks>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public string XpsUriAsString
    {
      get
      {
        if (m_oXpsUri != null)
        {
          return m_oXpsUri.OriginalString;
        }
        else
        {
          return (string.Empty);
        }
      }
    }

    /// <summary>
    /// Der Original-Dateiname des XPS-Dokuments
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 2)]
    public string OriginalXpsFileName
    {
      get
      {
        if (string.IsNullOrEmpty (XpsUriAsString) == false)
        {
          FileInfo oFile = new FileInfo (XpsUriAsString);
          if (string.IsNullOrEmpty (m_strTempPath) == false)
          {
            DirectoryInfo oTempDir = new DirectoryInfo (m_strTempPath);
            if (HelperClass.CompareDirectoryPath (oFile.Directory, oTempDir) == true)
            {
              return (m_strOriginalXpsString);
            }
          }
          return oFile.Name;
        }
        return (null);
      }
      set
      {
        m_strOriginalXpsString = value;
        OnPropertyChanged ("OriginalXpsFileName");
      }
    }

    /// <summary>
    /// Der Dateiname des XPS-Dokumentes im exm2-Archiv
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 4)]
    public string OriginalXpsPathAndFileName
    {
      get { return m_strOriginalXpsPathAndFileName; }
      set
      {
        m_strOriginalXpsPathAndFileName = value;
        OnPropertyChanged ("OriginalXpsPathAndFileName");
      }
    }

    /// <summary>
    /// Gibt die brechnete Zoomstufe, z.B 1 = 100% an. 
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 5)]
    public double Zoom
    {
      get { return m_dZoom; }
      set
      {
        m_dZoom = Math.Abs (value);
        OnPropertyChanged ("Zoom");
      }
    }
    #endregion 

    #region CopyResourcesToPackage
    /// <summary>
    /// Kopiert die XPS-Resource in das Package.
    /// </summary>
    /// <param name="oExerciseChain">Die Exercise-Kette.</param>
    /// <param name="oPackage">Das Ziel-Package.</param>
    /// <returns>True falls die Resource kopiert werden konnte.</returns>
    public override bool CopyResourcesToPackage (ExerciseChain oExerciseChain, Package oPackage)
    {
      if (m_oXpsUri != null && File.Exists (m_oXpsUri.LocalPath))
      {
        Exercise.CopySingleResourceToPackage (oPackage, ref m_oXpsUri, m_strTempPath);
        return (true);
      }

      if (m_oXpsUri != null)
      {
        log.Warn ("Die Resource für ein XPS-Objekt konnte nicht gefunden werden: " + m_oXpsUri.LocalPath);
        m_strOriginalXpsString = "Fehlendes XPS-Dokument";
        m_oXpsUri = null;
        return (false);
      }

      log.Warn ("Einem XPS-objekt wurde keine XPS-Resource zugewiesen");
      return (false);
    }
    #endregion

    #region CompressResources
    /// <summary>
    /// Berechnet eine sinnvolle Grösse der einzelnen Resourcen laut den übergebenen Parametern
    /// und komprimiert die Resourcen auf diese Grösse. Dabei wird die Grösse der Verpackten 
    /// Resourcen verändert.
    /// </summary>
    /// <param name="oExerciseChain">Die Exercise-Kette - um zu wissen, welche Originalgrösse die Resource hat.</param>
    /// <param name="iMaxWidth">Die maximale Breite, z.B. im verfügbaren Dokumentenbereich</param>
    /// <param name="iMaxHeight">Die maximale Höhe, z.B. im verfügbaren Dokumentenbereich</param>
    /// <param name="oSizeKind">Die Einstellung welche Variante der Berechnung verwendet wird.</param>
    /// <param name="oStretch">Die Einstellung ob bei der Verkleinerung / Vergrösserung das Seitenverhältnis beachtet wird.</param>
    public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
    {
      // Nix zu tun!
    }
    #endregion

    #region CopyResourcesToTemp
    /// <summary>
    /// Kopiert alle Resourcen eines Objektes aus der Eingabe-exm2 in die exm2 im Temp-Folder und
    /// ändert in der Instanz den Pfad zu der Eigenen Resource dementsprechend um. 
    /// </summary>
    /// <param name="oExerciseChain">Die Exercise-Kette - um zu wissen, welche Originalgrösse die Resource hat.</param>
    public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage, string strTempPath)
    {
      base.CopyResourcesToTemp(oExerciseChain, oPackage, strTempPath);
      m_oXpsUri = Exercise.CopySingleResourcesToTemp(oExerciseChain, oPackage, XpsFileName, m_oXpsUri, m_strTempPath);
    }
    #endregion

    #region CopyResourceForClipboard
    /// <summary>
    /// Kopiert die Resource für das Clipboard die Resource temporär in den Temp-Ordner.
    /// D.h., dass Werte wie zB OriginalXpsPathAndFileName geändert werden.
    /// </summary>
    /// <remarks>Beim Wiedereinspielen auf der Zwischenablage muss diese Aktion wieder
    /// rückgängig gemacht werden.</remarks>
    public override void CopyResourceForClipboard()
    {
      base.CopyResourceForClipboard();
      Exercise.CopyResourceForClipboard(m_strTempPath, ref m_oXpsUri);
    }
    #endregion

    #region MemorizeAbsoluteResourcesUri
    /// <summary>
    /// Diese Methode merkt sich den absoluten URI für Resourcen, wie sie in Zwischenablage/Exercise im
    /// Cache-Verzeichnis vorkommen.
    /// </summary>
    public override void MemorizeAbsoluteResourcesUri()
    {
      this.OriginalXpsPathAndFileName = (XpsUri != null && XpsUri.IsAbsoluteUri) ? XpsUri.LocalPath : null;
    }
    #endregion 

    #region SetAbsoluteResourcesUri
    /// <summary>
    /// Diese Methode spiegelt die Zeichenkette der Zwischenablage, genauer, versucht den
    /// absoluten URI für Resourcen aus der Zwischenablage in die Aktuelle Übung wieder zu setzen.
    /// </summary>
    /// <returns>Wenn false-zurückgegeben wird, konnte die Resource nicht im Cache 
    /// gefunden werden.</returns>
    /// <remarks>Siehe auch MemorizeAbsoluteResourcesUri</remarks>
    public override bool SetAbsoluteResourcesUri()
    {
      if (File.Exists(OriginalXpsPathAndFileName))
      {
        XpsUri = new Uri(OriginalXpsPathAndFileName);
      }
      else
      {
        XpsUri = null;
      }

      OriginalXpsPathAndFileName = null;

      return (XpsUri != null);
    }
    #endregion 

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing">Gibt an, ob der Objektzustand disposed wird.</param>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    /// <summary>
    /// Kopiert die XPS-Resource. 
    /// </summary>
    /// <returns>Das fertige Objekt als tiefe Kopie.</returns>
    public override ExerciseElement Copy()
    {
      XpsElement oCopy = new XpsElement();
      DoCopy(oCopy);
      return (oCopy);
    }

    /// <summary>
    /// Kopieranforderung in den übergebenen ExerciseElement.
    /// </summary>
    /// <param name="oCopy">Das anzuforndernde Element</param>
    protected void DoCopy(XpsElement oCopy)
    {
      base.DoCopy(oCopy);

      oCopy.m_oXpsUri = m_oXpsUri;
      oCopy.m_strOriginalXpsString = m_strOriginalXpsString;
      oCopy.m_dZoom = m_dZoom;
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
    /// Diese virtuelle Funktion wird bei einer Übergebenen Objekterzeugung verwendet.
    /// Hier werden in Ableitungen die diesbezüglichen Werte 1-zu-1 geschrieben.
    /// </summary>
    /// <param name="oMergeobject">Das Objekt, von welchem alle Werte zu Tochter kopiert werden.</param>
    public override void Merge(ExerciseElement oMergeobject)
    {
      DoMerge(oMergeobject as XpsElement);
    }

    /// <summary>
    /// Merge überschreibt dieses Objekt mit den Werten des übergebenen Objekts.
    /// Wird verwendet, um z.B. ein Objekt wieder in den Original-Zustand zu versetzen, 
    /// wenn es im Editor geändert aber mit "Beenden ohne Speichern" geschlossen wird.
    /// </summary>
    /// <param name="oMergeobject">Das übergebene Objekt.</param>
    protected void DoMerge(XpsElement oMergeobject)
    {
      if (oMergeobject == null)
      {
        throw new ArgumentNullException("oMergeobject");
      }

      base.DoMerge(oMergeobject);

      if (oMergeobject.m_oXpsUri != m_oXpsUri)
      {
        XpsUri = oMergeobject.m_oXpsUri;
      }
      if (string.Equals(oMergeobject.m_strOriginalXpsString, m_strOriginalXpsString) == false)
      {
        OriginalXpsFileName = oMergeobject.m_strOriginalXpsString;
      }
      if (oMergeobject.m_dZoom != m_dZoom)
      {
        Zoom = oMergeobject.m_dZoom;
      }
    }
  }
}
