using System.Windows.Input;
using System.Windows;

namespace SharedElements.Tools
{
    /// <summary>
    /// Verwaltung der Cursors.
    /// </summary>
    public class LiftCursors
    {
        #region AngleMarkingCursor
        /// <summary>
        /// Cursor der gedreht werden kann.
        /// </summary>
        public static System.Windows.Input.Cursor AngleMarkingCursor;        
        #endregion AngleMarkingCursor
        #region AngleMeasuringCursor
        /// <summary>
        /// Cursor zum Vermessen von Winkeln.
        /// </summary>
        public static System.Windows.Input.Cursor AngleMeasuringCursor;        
        #endregion AngleMeasuringCursor
        #region AreaCursor
        /// <summary>
        /// Cursor zum Vermessen von Flächen.
        /// </summary>
        public static System.Windows.Input.Cursor AreaCursor;        
        #endregion AreaCursor
        #region ArrowCursor
        /// <summary>
        /// Standard Mauszeiger.
        /// </summary>
        public static System.Windows.Input.Cursor ArrowCursor;        
        #endregion ArrowCursor
        #region CheckboxCursor
        /// <summary>
        /// Cursor der beim Setzen des Checkbox benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor CheckboxCursor;        
        #endregion CheckboxCursor
        #region CircleByRadiusCursor
        /// <summary>
        /// Cursor der den durch seine Position angegebenen Umkreis zu einem 
        /// ausgewählten Dreieck berechnet.
        /// </summary>
        public static System.Windows.Input.Cursor CircleByRadiusCursor;        
        #endregion CircleByRadiusCursor
        #region CircleArcCursor
        /// <summary>
        /// Cursor der den durch seine Position angegebenen die kürzeste Strecke
        /// zwischen zwei Punkten ausgewählten Kreis anzeigt.
        /// </summary>
        public static System.Windows.Input.Cursor CircleArcCursor;        
        #endregion CircleArcCursor
        #region CircleCursor
        /// <summary>
        /// Cursor der den ausgewählter Kreis anzeigt.
        /// </summary>
        public static System.Windows.Input.Cursor CircleCursor;        
        #endregion CircleCursor
        #region DiagramCursor
        /// <summary>
        /// Cursor der beim Erstellen von Diagrammen.
        /// </summary>
        public static System.Windows.Input.Cursor DiagramCursor;        
        #endregion DiagramCursor
        #region DistanceCursor
        /// <summary>
        /// Cursor zum Vermessen von Distanz.
        /// </summary>
        public static System.Windows.Input.Cursor DistanceCursor;        
        #endregion DistanceCursor
        #region DropTargerCursor
        /// <summary>
        /// Cursor zum Hinzufügen von evaluierten Objekten in ein I-PadKline.
        /// </summary>
        public static System.Windows.Input.Cursor DropTargerCursor;        
        #endregion DropTargerCursor
        #region FreeTextInputCursor
        /// <summary>
        /// Cursor der beim Eintragen von Freitextfeldern gesetzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor FreeTextInputCursor;        
        #endregion FreeTextInputCursor
        #region NumberInputCursor
        /// <summary>
        /// Cursor der beim Eintragen von Numberfeldern gesetzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor NumberInputCursor;        
        #endregion NumberInputCursor
        #region IBeamCursor
        /// <summary>
        /// Cursor der bei der Zeichenmarkierung benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor IBeamCursor;        
        #endregion IBeamCursor
        #region LineCursor
        /// <summary>
        /// Cursor der zum Erstellen einer Linie benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor LineCursor;        
        #endregion LineCursor
        #region MidPointCursor
        /// <summary>
        /// Cursor der zum Erstellen eines Mittelpunkts benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor MidPointCursor;        
        #endregion MidPointCursor
        #region MoveCursor
        /// <summary>
        /// Cursor der beim Element Verschieben benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor MoveCursor;        
        #endregion MoveCursor
        #region MoveHandCursor
        /// <summary>
        /// Cursor zum Verschieben der Benutzeroberfläche.
        /// </summary>
        public static System.Windows.Input.Cursor MoveHandCursor;        
        #endregion MoveHandCursor
        #region NESWCursor
        /// <summary>
        /// Cursor der beim Element Vergrößern (von Nordost nach Südwest) 
        /// benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor NESWCursor;        
        #endregion NESWCursor
        #region NSCursor
        /// <summary>
        /// Cursor der beim Element Vergrößern (von Süd nach Nord) 
        /// benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor NSCursor;        
        #endregion NSCursor
        #region NWSECursor
        /// <summary>
        /// Cursor der beim Element Vergrößern (von Nordwest nach Südost) 
        /// benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor NWSECursor;        
        #endregion NWSECursor
        #region ParallelCursor
        /// <summary>
        /// Cursor der zum Erstellen einer Parallele benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor ParallelCursor;        
        #endregion ParallelCursor
        #region PerpendicularCursor
        /// <summary>
        /// Cursor der zum Erstellen einer senkrechten wird.
        /// </summary>
        public static System.Windows.Input.Cursor PerpendicularCursor;        
        #endregion PerpendicularCursor
        #region PictureCursor
        /// <summary>
        /// Cursor der beim Zeichnen von Bildern benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor PictureCursor;        
        #endregion PictureCursor
        #region PointCoordinatesCursor
        /// <summary>
        /// Cursor der zum Erstellen von bestimmten Punkten benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor PointCoordinatesCursor;        
        #endregion PointCoordinatesCursor
        #region PointCursor
        /// <summary>
        /// Cursor der zum Erstellen eines Punkts wird.
        /// </summary>
        public static System.Windows.Input.Cursor PointCursor;        
        #endregion PointCursor
        #region PolygonCursor
        /// <summary>
        /// Cursor der zum Erstellen eines Dreiecks benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor PolygonCursor;        
        #endregion PolygonCursor
        #region ReflectionCursor
        /// <summary>
        /// Cursor der zum Benutzen des Spiegelung benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor ReflectionCursor;        
        #endregion ReflectionCursor
        #region RayCursor
        /// <summary>
        /// Cursor der zum Erstellen einer Halbgerade benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor RayCursor;        
        #endregion RayCursor
        #region SegmentCursor
        /// <summary>
        /// Cursor der zum Erstellen einer Strecke benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor SegmentCursor;        
        #endregion SegmentCursor
        #region SoundCursor
        /// <summary>
        /// Cursor der wähernd dem Abspielen des Sounds gesetzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor SoundCursor;        
        #endregion SoundCursor
        #region SymPointCursor
        /// <summary>
        /// Cursor der benutzt wird, um den gegenüberliegenden Punkt zu
        /// einem ausgewählten Punkt zu erstellen.
        /// </summary>
        public static System.Windows.Input.Cursor SymPointCursor;        
        #endregion SymPointCursor
        #region TextCursor
        /// <summary>
        /// Cursor der beim Zeichnen von freien Textinput wird.
        /// </summary>
        public static System.Windows.Input.Cursor TextCursor;        
        #endregion TextCursor
        #region TextInputCursor
        /// <summary>
        /// Cursor für Handschrifteingabe.
        /// </summary>
        public static System.Windows.Input.Cursor TextInputCursor;        
        #endregion TextInputCursor
        #region VideoCursor
        /// <summary>
        /// Cursor der beim Zeichnen von Videos benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor VideoCursor;        
        #endregion VideoCursor
        #region WECursor
        /// <summary>
        /// Cursor der beim Ändern von Elementen (von West nach Ost) benutzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor WECursor;        
        #endregion WECursor
        #region XPSCursor
        /// <summary>
        /// Cursor der beim Zeichnen auf dem Kline analog einem XPS zeichnen.
        /// </summary>
        public static System.Windows.Input.Cursor XPSCursor;        
        #endregion XPSCursor
        #region AutoFormArrowCursor
        /// <summary>
        /// Cursor der beim Anzeigen von AutoFormArrow gesetzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor AutoFormArrowCursor;        
        #endregion AutoFormArrowCursor
        #region AutoFormLineCursor
        /// <summary>
        /// Cursor der beim Anzeigen von AutoFormLine gesetzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor AutoFormLineCursor;        
        #endregion AutoFormLineCursor
        #region AutoFormRectCursor        
        /// <summary>
        /// Cursor der beim Anzeigen von AutoFormRect gesetzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor AutoFormRectCursor;        
        #endregion AutoFormRectCursor
        #region AutoFormEllipseCursor
        /// <summary>
        /// Cursor der beim Anzeigen von AutoFormEllipse gesetzt wird.
        /// </summary>
        public static System.Windows.Input.Cursor AutoFormEllipseCursor;        
        #endregion AutoFormEllipseCursor
        #region SaveImageCursor
        /// <summary>
        /// Cursor, der zum Speichern von Diagrammen verwendet wird.
        /// </summary>
        public static System.Windows.Input.Cursor SaveImageCursor;        
        #endregion SaveImageCursor
        #region InitializeCursors
        /// <summary>
        /// Initialisiert die Cursors, wenn sie benutzt werden.
        /// </summary>
        /// <param name="oMainFrame">Das aktuelle MainFrame</param>
        public static void InitializeCursors(FrameworkElement oMainFrame)
        {
            // All lookups share one try block, so the first missing or wrong resource stops the
            // loop. That cursor and every one after it in this order stay at their previous value,
            // which is null on the first call.
            try
            {
                // Each resource is expected to be a FrameworkElement that carries the cursor in
                // its Cursor property. A resource of another type makes the as-cast give null, and
                // the NullReferenceException ends up in the catch below.
                AngleMarkingCursor = (oMainFrame.FindResource("AngleMarkingCursor") as FrameworkElement).Cursor;
                AngleMeasuringCursor = (oMainFrame.FindResource("AngleMeasuringCursor") as FrameworkElement).Cursor;
                AreaCursor = (oMainFrame.FindResource("AreaCursor") as FrameworkElement).Cursor;
                ArrowCursor = (oMainFrame.FindResource("ArrowCursor") as FrameworkElement).Cursor;
                CheckboxCursor = (oMainFrame.FindResource("CheckboxCursor") as FrameworkElement).Cursor;
                CircleByRadiusCursor = (oMainFrame.FindResource("CircleByRadiusCursor") as FrameworkElement).Cursor;
                CircleCursor = (oMainFrame.FindResource("CircleCursor") as FrameworkElement).Cursor;
                CircleArcCursor = (oMainFrame.FindResource("CircleArcCursor") as FrameworkElement).Cursor;
                DiagramCursor = (oMainFrame.FindResource("DiagramCursor") as FrameworkElement).Cursor;
                DistanceCursor = (oMainFrame.FindResource("DistanceCursor") as FrameworkElement).Cursor;
                DropTargerCursor = (oMainFrame.FindResource("DropTargerCursor") as FrameworkElement).Cursor;
                FreeTextInputCursor = (oMainFrame.FindResource("FreeTextInputCursor") as FrameworkElement).Cursor;
                NumberInputCursor = (oMainFrame.FindResource("NumberInputCursor") as FrameworkElement).Cursor;
                IBeamCursor = (oMainFrame.FindResource("IBeamCursor") as FrameworkElement).Cursor;
                LineCursor = (oMainFrame.FindResource("LineCursor") as FrameworkElement).Cursor;
                MidPointCursor = (oMainFrame.FindResource("MidPointCursor") as FrameworkElement).Cursor;
                MoveCursor = (oMainFrame.FindResource("MoveCursor") as FrameworkElement).Cursor;
                MoveHandCursor = (oMainFrame.FindResource("MoveHandCursor") as FrameworkElement).Cursor;
                NESWCursor = (oMainFrame.FindResource("NESWCursor") as FrameworkElement).Cursor;
                NSCursor = (oMainFrame.FindResource("NSCursor") as FrameworkElement).Cursor;
                NWSECursor = (oMainFrame.FindResource("NWSECursor") as FrameworkElement).Cursor;
                ParallelCursor = (oMainFrame.FindResource("ParallelCursor") as FrameworkElement).Cursor;
                PerpendicularCursor = (oMainFrame.FindResource("PerpendicularCursor") as FrameworkElement).Cursor;
                PictureCursor = (oMainFrame.FindResource("PictureCursor") as FrameworkElement).Cursor;
                PointCoordinatesCursor = (oMainFrame.FindResource("PointCoordinatesCursor") as FrameworkElement).Cursor;
                PointCursor = (oMainFrame.FindResource("PointCursor") as FrameworkElement).Cursor;
                PolygonCursor = (oMainFrame.FindResource("PolygonCursor") as FrameworkElement).Cursor;
                ReflectionCursor = (oMainFrame.FindResource("ReflectionCursor") as FrameworkElement).Cursor;
                RayCursor = (oMainFrame.FindResource("RayCursor") as FrameworkElement).Cursor;
                SegmentCursor = (oMainFrame.FindResource("SegmentCursor") as FrameworkElement).Cursor;
                SoundCursor = (oMainFrame.FindResource("SoundCursor") as FrameworkElement).Cursor;
                SymPointCursor = (oMainFrame.FindResource("SymPointCursor") as FrameworkElement).Cursor;
                TextCursor = (oMainFrame.FindResource("TextCursor") as FrameworkElement).Cursor;
                TextInputCursor = (oMainFrame.FindResource("TextInputCursor") as FrameworkElement).Cursor;
                VideoCursor = (oMainFrame.FindResource("VideoCursor") as FrameworkElement).Cursor;
                WECursor = (oMainFrame.FindResource("WECursor") as FrameworkElement).Cursor;
                XPSCursor = (oMainFrame.FindResource("XPSCursor") as FrameworkElement).Cursor;
                AutoFormArrowCursor = (oMainFrame.FindResource("AutoFormArrowCursor") as FrameworkElement).Cursor;
                AutoFormLineCursor = (oMainFrame.FindResource("AutoFormLineCursor") as FrameworkElement).Cursor;
                AutoFormRectCursor = (oMainFrame.FindResource("AutoFormRectCursor") as FrameworkElement).Cursor;
                AutoFormEllipseCursor = (oMainFrame.FindResource("AutoFormEllipseCursor") as FrameworkElement).Cursor;
                SaveImageCursor = (oMainFrame.FindResource("SaveImageCursor") as FrameworkElement).Cursor;
            }
            catch { }  
        }
        #endregion InitializeCursors
    }
}
