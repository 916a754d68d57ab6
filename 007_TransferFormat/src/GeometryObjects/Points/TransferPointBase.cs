using System;
using System.Windows;
using System.Windows.Media;

using TransferFormat.ContentType;
using TransferFormat.Tools;
using TransferFormat.GeometryObjects;


namespace TransferFormat.GeometryObjects.Points
{
  [Serializable]
  [System.Xml.Serialization.XmlInclude(typeof(TransferIntersectionPoint))]
  [System.Xml.Serialization.XmlInclude(typeof(TransferPointOnFigure))]
  [System.Xml.Serialization.XmlInclude(typeof(TransferSymmPoint))]
  [System.Xml.Serialization.XmlInclude(typeof(TransferReflectionPoint))]
  [System.Xml.Serialization.XmlInclude(typeof(TransferFreePoint))]
  [System.Xml.Serialization.XmlInclude(typeof(TransferMidPoint))]
  public abstract class TransferPointBase : TransferFigureBase
  {
    /// <summary>
    /// Die Koordinaten
    /// </summary>
    private Point m_oCoordinates;

    /// <summary>
    /// Die Beschriftung
    /// </summary>
    private string m_strLabel;

    /// <summary>
    /// String für die Beschriftung
    /// Falls kein Fixed-String vorhanden ist, wird hier maximal ein String mit 
    /// dem Value-Attribut aller beteiligter Controls beschickt.
    /// </summary>
    private string m_strLabelControlName;

    /// <summary>
    /// Die Farbe, in dem der Text des Points gezeichnet wird.
    /// </summary>
    private Brush m_oColor;

    #region Konstruktor
    /// <summary>
    /// Initializes a new instance of the <see cref="TransferPointBase"/> class.
    /// </summary>
    public TransferPointBase ()
    {
      m_oColor = DefaultColor;
    }
    #endregion

    /// <summary>
    /// Die Koordinaten
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 1)]
    public Point Coordinates
    {
      get { return m_oCoordinates; }
      set
      {
        m_oCoordinates = value;
        OnPropertyChanged ("Coordinates");
        OnPropertyChanged ("CoordinatesX");
        OnPropertyChanged ("CoordinatesY");

        m_oPosition = value;
        OnPropertyChanged ("Position");
        OnPropertyChanged ("PositionX");
        OnPropertyChanged ("PositionY");
      }
    }

    /// <summary>
    /// X-Koordinate des Punktes
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public double CoordinatesX
    {
      get { return m_oCoordinates.X; }
      set
      {
        double dOffset = (value - m_oCoordinates.X);
        m_oCoordinates.Offset (dOffset, 0);

        OnPropertyChanged ("Coordinates");
        OnPropertyChanged ("CoordinatesX");

        m_oPosition = m_oCoordinates;
        OnPropertyChanged ("Position");
        OnPropertyChanged ("PositionX");
      }
    }

    /// <summary>
    /// Y-Koordinate des Punktes
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public double CoordinatesY
    {
      get { return m_oCoordinates.Y; }
      set
      {
        double dOffset = (value - m_oCoordinates.Y);
        m_oCoordinates.Offset (0, dOffset);

        OnPropertyChanged ("Coordinates");
        OnPropertyChanged ("CoordinatesY");

        m_oPosition = m_oCoordinates;
        OnPropertyChanged ("Position");
        OnPropertyChanged ("PositionY");
      }
    }

    /// <summary>
    /// Hier die Überschreibung vornehmen, damit die Positions-Propertys mit den Koordinaten
    /// synchronisiert werden. Nur so können PointBase's gescriptet werden...
    /// </summary>
    protected override void OnPositionChanged ()
    {
      m_oCoordinates = m_oPosition;

      OnPropertyChanged ("Coordinates");
      OnPropertyChanged ("CoordinatesX");
      OnPropertyChanged ("CoordinatesY");
    }

    /// <summary>
    /// Die Beschriftung
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 2)]
    public string Label
    {
      get { return m_strLabel; }
      set
      {
        m_strLabel = value;
        OnPropertyChanged ("Label");
      }
    }

    /// <summary>
    /// String für die Beschriftung
    /// Falls kein Fixed-String vorhanden ist, wird hier maximal ein String mit 
    /// dem Value-Attribut aller beteiligter Controls beschickt.
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 3)]
    public string LabelControlName
    {
      get { return m_strLabelControlName; }
      set
      {
        m_strLabelControlName = value;
        OnPropertyChanged ("LabelControlName");
      }
    }

    /// <summary>
    /// Die Farbe, in dem der Text des Points gezeichnet wird.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public Brush Color
    {
      get { return m_oColor; }
      set
      {
        m_oColor = value;
        OnPropertyChanged ("Color");
      }
    }

    /// <summary>
    /// Die Farbe als string zur Serialisierung
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 4)]
    public string ColorForSerialize
    {
      get { return SerializeServices.GetSolidColorBrushAsString (m_oColor as SolidColorBrush); }
      set
      {
        if (value == null)
        {
          m_oColor = null;
        }
        else
        {
          m_oColor = SerializeServices.GetSolidColorBrushFromString (value);
        }
      }
    }

    /// <summary>
    /// Farbe zur Simplen Initialisierung.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public virtual Brush DefaultColor
    {
      get { return new SolidColorBrush (System.Windows.Media.Color.FromArgb (0xFF, 0x54, 0x8d, 0xd4)); }
    }


    /// <summary>
    /// Kopieranforderung in den übergebenen TransferPointBase.
    /// </summary>
    /// <param name="oCopy">Das anzuforndernde Element</param>
    protected void DoCopy (TransferPointBase oCopy)
    {
      base.DoCopy (oCopy);

      oCopy.m_oCoordinates = new Point (m_oCoordinates.X, m_oCoordinates.Y);
      oCopy.m_strLabel = m_strLabel;
      oCopy.m_strLabelControlName = m_strLabelControlName;
      if (object.ReferenceEquals (m_oColor, null) == false)
      {
        oCopy.m_oColor = new SolidColorBrush ((m_oColor as SolidColorBrush).Color);
      }
    }

    protected void DoMerge (TransferPointBase oMergeobject)
    {
      if (oMergeobject == null)
      {
        throw new ArgumentNullException ("oMergeobject");
      }

      base.DoMerge (oMergeobject);

      // Die Koordinaten sind vom basistyp Point und daher nicht von OnPropertyChanged umfasst.
      if ((oMergeobject.m_oCoordinates.X != m_oCoordinates.X) ||
        (oMergeobject.m_oCoordinates.Y != m_oCoordinates.Y))
      {
        Coordinates = new Point (oMergeobject.m_oCoordinates.X, oMergeobject.m_oCoordinates.Y);
      }

      // Beschriftung
      if (string.Equals (oMergeobject.m_strLabel, m_strLabel) == false)
      {
        Label = oMergeobject.m_strLabel;
      }
      // Beschriftungs-Control
      if (string.Equals (oMergeobject.m_strLabelControlName, m_strLabelControlName) == false)
      {
        LabelControlName = oMergeobject.m_strLabelControlName;
      }

      if (object.ReferenceEquals (oMergeobject.m_oColor, null) == true)
      {
        if (object.ReferenceEquals (m_oColor, null) == false)
        {
          Color = null;
        }
      }
      else
      {
        if ((object.ReferenceEquals (m_oColor, null) == true) ||
          (object.Equals (((SolidColorBrush)m_oColor).Color, ((SolidColorBrush)oMergeobject.m_oColor).Color) == false))
        {
          Color = new SolidColorBrush (((SolidColorBrush)oMergeobject.m_oColor).Color);
          Color.Freeze (); // Wegen Kollaboration
        }
      }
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
      if (bFontcolorBlack == true)
      {
        SolidColorBrush oBrush = m_oColor as SolidColorBrush;
        if (object.ReferenceEquals (oBrush, null) == true)
        {
          m_oColor = System.Windows.Media.Brushes.Black;
        }
        else
        {
          m_oColor = new SolidColorBrush (System.Windows.Media.Color.FromArgb (oBrush.Color.A, 0, 0, 0));
        }
        OnPropertyChanged ("Color");
      }
    }
  }
}
