/*
 * Holds a number-input field: its text formatting, a mandatory solution with alternative
 * solutions, and an optional description and unit with accepted units and a master unit. WPF font
 * values that XmlSerializer cannot write are marked XmlIgnore and mirrored by ForSerialize
 * properties that turn them into a string or a bool. PropertyChanged events from the Solution and
 * from each alternative are passed on under prefixed names, so the setters, AddAlternative,
 * RemoveAlternative and Merge subscribe and unsubscribe in pairs. Copy builds a new instance that
 * DoCopy fills with deep copies, and Merge mostly assigns through the setters only where values
 * differ. ModifyForPrint clears solutions and blackens the text, and the Apply methods count their
 * changes per page type.
 */
using System;
using System.Windows;
using Talsara.Services.Tools;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Windows.Media;
using System.Windows.Markup;
using TransferFormat.Tools;

namespace TransferFormat.ContentType
{
    /// <summary>
    /// Serializable for binary serialization. The XmlElement and XmlArray Order values below fix
    /// the element sequence that XmlSerializer writes and expects.
    /// </summary>
    [Serializable()]
    public class NumberInput : InputElement
    {
        #region - Serialisierte Felder -
        #region Text
        /// <summary>
        /// Defaults for a newly built element. DoCopy and DoMerge overwrite them from the source
        /// instance.
        /// </summary>
        private double m_dTextSize = 14;
        private String m_strTextFont = "Comic Sans MS";
        private VerticalAlignment m_oVerticalAlignment = VerticalAlignment.Center;
        private HorizontalAlignment m_oHorizontalAlignment = HorizontalAlignment.Center;
        #endregion Text
        #region Fonttyp
        /// <summary>
        /// Brushes.Black is a shared frozen brush, so DoCopy gives the copy its own SolidColorBrush
        /// instead of sharing this one.
        /// </summary>
        private Brush m_oForegroundBrush = Brushes.Black;
        private FontWeight m_oTextBold = FontWeights.Normal;
        private FontStyle m_oTextItalic = FontStyles.Normal;
        /// <summary>
        /// An empty collection means no underline. The only value that TextUnderlineForSerialize
        /// writes as true is TextDecorations.Underline.
        /// </summary>
        private TextDecorationCollection m_oTextUnderline = new TextDecorationCollection();
        #endregion Fonttyp
        #region Lösung
        /// <summary>
        /// Die Lösung von diesem NumberInput (diese ist die Pflichtlösung)
        /// </summary>
        private NumberSolution m_oSolution;
        /// <summary>
        /// gibt an, ob der Schüler auch wirklich eine Zahl eingeben muss
        /// </summary>
        private bool m_bIsNumericCheck = true;
        /// <summary>
        /// Alle Alternativen, die zur Lösung führen
        /// </summary>
        private ObservableCollection<NumberSolution> m_oAlternatives;

        #region Description
        /// <summary>
        /// gibt an, ob das Praefix angezeigt werden muss
        /// </summary>
        private bool m_bDisplayDescription;
        /// <summary>
        /// Wert, der vor dem Textfeld angezeigt werden muss
        /// </summary>
        private String m_strDescription;
        /// <summary>
        /// gibt an, ob die Einheit angezeigt werden muss
        /// </summary>
        private bool m_bDisplayUnit;
        /// <summary>
        /// Wert, der hinter dem Textfeld angezeigt werden muss
        /// </summary>
        private String m_strUnit;
        /// <summary>
        /// gibt an, ob der Schüler eine Einheit angeben muss (gemessen von der Unit)
        /// </summary>
        private bool m_bMustStudentEnterUnit;
        /// <summary>
        /// Alle akzeptierten Einheiten, die der Schüler verwenden darf.
        /// </summary>
        private ObservableCollection<MathUnit> m_oAcceptUnits;
        /// <summary>
        /// eine (anhand der Unit ausgelesene) Instanz, von der sich alle anderen Units ableiten.
        /// </summary>
        private MathUnit m_oMasterUnit;
        #endregion Description
        #endregion Lösung
        #endregion - Serialisierte Felder -

        #region con'structors
        /// <summary>
        /// The new element starts with an empty solution, empty alternative and unit lists and a
        /// white background.
        /// </summary>
        public NumberInput()
        {
            // This goes through the Solution setter rather than the field, so the relay handler is
            // attached from the start.
            this.Solution = new NumberSolution();
            this.m_oAlternatives = new ObservableCollection<NumberSolution>();
            this.m_oAcceptUnits = new ObservableCollection<MathUnit>();
            this.BackgroundBrush = Brushes.White;
        }
        #endregion con'structors

        #region public 'properties
        #region Text
        /// <summary>
        /// Order numbers run from 1 to 18 across this class. XmlSerializer rejects a class where
        /// only some serialized members carry an Order value.
        /// </summary>
        [XmlElement(Order = 1)]
        public double TextSize
        {
            get { return m_dTextSize; }
            set
            {
                m_dTextSize = value;
                this.OnPropertyChanged("TextSize");
            }
        }

        [XmlElement(Order = 2)]
        public String TextFont
        {
            get { return m_strTextFont; }
            set
            {
                m_strTextFont = value;
                this.OnPropertyChanged("TextFont");
            }
        }

        [XmlElement(Order = 3)]
        public VerticalAlignment VerticalAlignment
        {
            get { return m_oVerticalAlignment; }
            set
            {
                m_oVerticalAlignment = value;
                this.OnPropertyChanged("VerticalAlignment");
            }
        }

        [XmlElement(Order = 4)]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return m_oHorizontalAlignment; }
            set
            {
                m_oHorizontalAlignment = value;
                this.OnPropertyChanged("HorizontalAlignment");
            }
        }
        #endregion Text
        #region Fonttyp
        /// <summary>
        /// gets or sets die Schriftfarbe
        /// </summary>
        [XmlIgnore()]
        public Brush ForegroundBrush
        {
            get { return m_oForegroundBrush; }
            set
            {
                m_oForegroundBrush = value;
                this.OnPropertyChanged("ForegroundBrush");
            }
        }

        /// <summary>
        /// This is the XML form of the foreground colour. The getter casts the brush to
        /// SolidColorBrush, so any other brush type reaches the converter as null.
        /// </summary>
        [XmlElement(Order = 5)]
        public String ForegroundBrushForSerialize
        {
            get { return SerializeServices.GetSolidColorBrushAsString(m_oForegroundBrush as SolidColorBrush); }
            set
            {
                if (value == null)
                {
                    // The setter writes the field directly, so it raises no PropertyChanged,
                    // unlike ForegroundBrush.
                    m_oForegroundBrush = null;
                }
                else
                {
                    m_oForegroundBrush = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// gets or sets die Schriftart
        /// </summary>
        [XmlIgnore()]
        public FontWeight TextBold
        {
            get { return m_oTextBold; }
            set
            {
                m_oTextBold = value;
                this.OnPropertyChanged("TextBold");
            }
        }

        /// <summary>
        /// Collapses FontWeight to a bool: Normal gives false and any other weight gives true.
        /// Reading true back yields Bold, so a SemiBold weight is saved as true and reloaded as
        /// Bold.
        /// </summary>
        [XmlElement(Order = 6)]
        public bool TextBoldForSerialize
        {
            get
            {
                if (m_oTextBold == FontWeights.Normal)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                if (value)
                {
                    m_oTextBold = FontWeights.Bold;
                }
                else
                {
                    m_oTextBold = FontWeights.Normal;
                }
                // Raises the name of the real property, TextBold, so bindings to it refresh after
                // deserialization.
                this.OnPropertyChanged("TextBold");
            }
        }

        /// <summary>
        /// gets or sets die Schriftart
        /// </summary>
        [XmlIgnore()]
        public FontStyle TextItalic
        {
            get { return m_oTextItalic; }
            set
            {
                m_oTextItalic = value;
                this.OnPropertyChanged("TextItalic");
            }
        }

        /// <summary>
        /// Same collapse as for bold: any style other than Normal, Oblique for instance, is saved
        /// as true and reloaded as Italic.
        /// </summary>
        [XmlElement(Order = 7)]
        public bool TextItalicForSerialize
        {
            get
            {
                if (m_oTextItalic == FontStyles.Normal)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                if (value)
                {
                    m_oTextItalic = FontStyles.Italic;
                }
                else
                {
                    m_oTextItalic = FontStyles.Normal;
                }
                this.OnPropertyChanged("TextItalic");
            }
        }

        /// <summary>
        /// gets or sets ein Unterstreichen der Schrift
        /// </summary>
        [XmlIgnore()]
        public TextDecorationCollection TextUnderline
        {
            get { return m_oTextUnderline; }
            set
            {
                m_oTextUnderline = value;
                this.OnPropertyChanged("TextUnderline");
            }
        }

        /// <summary>
        /// True only when the stored collection is TextDecorations.Underline. The setter stores
        /// either that collection or a fresh empty one.
        /// </summary>
        [XmlElement(Order = 8)]
        public bool TextUnderlineForSerialize
        {
            get
            {
                if (m_oTextUnderline == TextDecorations.Underline)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (value)
                {
                    m_oTextUnderline = TextDecorations.Underline;
                }
                else
                {
                    m_oTextUnderline = new TextDecorationCollection();
                }
                this.OnPropertyChanged("TextUnderline");
            }
        }
        #endregion Fonttyp
        #region Lösung
        /// <summary>
        /// Moves the relay handler from the old solution to the new one. Null is accepted and
        /// simply leaves nothing subscribed.
        /// </summary>
        [XmlElement(Order = 9)]
        public NumberSolution Solution
        {
            get { return m_oSolution; }
            set
            {
                if (m_oSolution != null)
                {
                    m_oSolution.PropertyChanged -= new PropertyChangedEventHandler(m_oSolution_PropertyChanged);
                }

                m_oSolution = value;
                if (m_oSolution != null)
                {
                    m_oSolution.PropertyChanged += new PropertyChangedEventHandler(m_oSolution_PropertyChanged);
                }
                this.OnPropertyChanged("Solution");
            }
        }

        /// <summary>
        /// überwacht alle Änderungen der Solution-Klasse
        /// </summary>
        private void m_oSolution_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two names are passed on. Any other property change of the solution stays
            // inside it.
            if (e.PropertyName.Equals("Solution"))
            {
                OnPropertyChanged("Solution");
            }
            else if (e.PropertyName.Equals("SignAlternatives.IsAllowed"))
            {
                // The dotted name lets listeners of this element tell a sign-alternative change
                // apart from a change of the element's own properties.
                OnPropertyChanged("Solution.SignAlternatives.IsAllowed");
            }
        }

        [XmlElement(Order = 10)]
        public bool IsNumericCheck
        {
            get { return m_bIsNumericCheck; }
            set
            {
                m_bIsNumericCheck = value;
                this.OnPropertyChanged("IsNumericCheck");
            }
        }

        /// <summary>
        /// Unsubscribes every item of the old collection and subscribes every item of the new one.
        /// Items added straight into the returned collection get no handler; AddAlternative
        /// subscribes them.
        /// </summary>
        [XmlArray(Order = 11)]
        public ObservableCollection<NumberSolution> Alternatives
        {
            get { return m_oAlternatives; }
            set
            {
                if (m_oAlternatives != null)
                {
                    foreach (NumberSolution oAlternative in m_oAlternatives)
                    {
                        oAlternative.PropertyChanged -= new PropertyChangedEventHandler(oAlternative_PropertyChanged);
                    }
                }
                m_oAlternatives = value;

                if (m_oAlternatives != null)
                {
                    foreach (NumberSolution oAlternative in m_oAlternatives)
                    {
                        oAlternative.PropertyChanged += new PropertyChangedEventHandler(oAlternative_PropertyChanged);
                    }
                }
                this.OnPropertyChanged("Alternatives");
            }
        }

        #region Description
        [XmlElement(Order = 12)]
        public bool DisplayDescription
        {
            get { return m_bDisplayDescription; }
            set
            {
                m_bDisplayDescription = value;
                this.OnPropertyChanged("DisplayDescription");
            }
        }

        [XmlElement(Order = 13)]
        public bool DisplayUnit
        {
            get { return m_bDisplayUnit; }
            set
            {
                m_bDisplayUnit = value;
                this.OnPropertyChanged("DisplayUnit");
            }
        }

        [XmlElement(Order = 14)]
        public String Description
        {
            get { return m_strDescription; }
            set
            {
                m_strDescription = value;
                this.OnPropertyChanged("Description");
            }
        }

        [XmlElement(Order = 15)]
        public String Unit
        {
            get { return m_strUnit; }
            set
            {
                m_strUnit = value;
                this.OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Setting true also switches DisplayUnit on, and that setter raises its own notification
        /// first. Setting false leaves DisplayUnit as it is.
        /// </summary>
        [XmlElement(Order = 16)]
        public bool MustStudentEnterUnit
        {
            get { return m_bMustStudentEnterUnit; }
            set
            {
                m_bMustStudentEnterUnit = value;
                if (value)
                {
                    // The check skips the DisplayUnit setter, and its notification, when the unit
                    // is already shown.
                    if (!m_bDisplayUnit)
                    {
                        this.DisplayUnit = true;
                    }
                }
                this.OnPropertyChanged("MustStudentEnterUnit");
            }
        }

        [XmlElement(Order = 17)]
        public ObservableCollection<MathUnit> AcceptUnits
        {
            get { return m_oAcceptUnits; }
            set
            {
                m_oAcceptUnits = value;
                this.OnPropertyChanged("AcceptUnits");
            }
        }

        /// <summary>
        /// The getter is lazy. When the field is null, it derives the unit from the Unit string
        /// through MathUnitProvider and caches it. A later change of Unit does not refresh the
        /// cached value, but assigning null makes the next read derive it again.
        /// </summary>
        [XmlElement(Order = 18)]
        public MathUnit MasterUnit
        {
            get
            {
                if (this.m_oMasterUnit == null)
                {
                    this.m_oMasterUnit = MathUnitProvider.GetMathUnit(this.m_strUnit);
                }
                return this.m_oMasterUnit;
            }
            set
            {
                this.m_oMasterUnit = value;
                this.OnPropertyChanged("MasterUnit");
            }
        }
        #endregion Description
        #endregion Lösung
        #endregion public 'properties

        #region public 'methods
        /// <summary>
        /// A null alternative is ignored. Otherwise the item is added, subscribed to the relay
        /// handler, and "Alternatives" is raised.
        /// </summary>
        public void AddAlternative(NumberSolution oAlternative)
        {
            if (oAlternative != null)
            {
                m_oAlternatives.Add(oAlternative);
                oAlternative.PropertyChanged += new PropertyChangedEventHandler(oAlternative_PropertyChanged);
                OnPropertyChanged("Alternatives");
            }
        }

        /// <summary>
        /// A new delegate instance removes the earlier subscription because delegates compare equal
        /// by target and method. This holds even if the item was not in the list.
        /// </summary>
        public void RemoveAlternative(NumberSolution oAlternative)
        {
            if (oAlternative != null)
            {
                m_oAlternatives.Remove(oAlternative);
                oAlternative.PropertyChanged -= new PropertyChangedEventHandler(oAlternative_PropertyChanged);
                OnPropertyChanged("Alternatives");
            }
        }

        private void oAlternative_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // For example, a change of "Solution" inside an alternative is raised here as
            // "Alternatives.Solution".
            OnPropertyChanged("Alternatives" + "." + e.PropertyName);
        }
        #endregion public 'methods

        #region Dispose
        /// <summary>
        /// entfernt Referenzen auf Objekte
        /// </summary>
        /// <param name="disposing">true, wenn Aufruf von Dispose(), false, wenn vom Finalizer</param>
        protected override void Dispose(bool disposing)
        {
            // The base class is cleaned up first. Then the solution loses the relay handler and is
            // disposed, and the field is set to null.
            base.Dispose(disposing);
            if (disposing)
            {
                if (this.m_oSolution != null)
                {
                    m_oSolution.PropertyChanged -= new PropertyChangedEventHandler(m_oSolution_PropertyChanged);
                    m_oSolution.Dispose();
                    m_oSolution = null;
                }
            }
        }
        #endregion Dispose

        /// <summary>
        /// There are no resources to compress for this element, so the method does nothing.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, System.Windows.Media.Stretch oStretch) { }

        #region copy
        /// <summary>
        /// erstellt eine Kopie der aktuellen Instanz
        /// </summary>
        /// <returns>eine Kopie der aktuellen Instanz</returns>
        public override ExerciseElement Copy()
        {
            // The constructor gives the copy its own solution and lists before DoCopy fills them.
            NumberInput oCopy = new NumberInput();
            this.DoCopy(oCopy);
            return oCopy;
        }

        /// <summary>
        /// kopiert alle Daten von der aktuellen Instanz auf die als Parameter übergebene
        /// </summary>
        /// <param name="oCopy">die Kopie, auf die die Daten kopiert werden sollen</param>
        protected void DoCopy(NumberInput oCopy)
        {
            // Base data is copied first, then the fields of this class.
            base.DoCopy(oCopy);
            oCopy.m_oVerticalAlignment = this.m_oVerticalAlignment;
            oCopy.m_oHorizontalAlignment = this.m_oHorizontalAlignment;
            oCopy.m_dTextSize = this.m_dTextSize;
            oCopy.m_strTextFont = this.m_strTextFont;
            // The copy gets a new, unfrozen brush with the same colour; a non-solid foreground is
            // cloned instead.
            if (!Object.ReferenceEquals(this.m_oForegroundBrush, null))
            {
                SolidColorBrush oSolidForeground = this.m_oForegroundBrush as SolidColorBrush;
                oCopy.m_oForegroundBrush = oSolidForeground != null ? new SolidColorBrush(oSolidForeground.Color) : this.m_oForegroundBrush.Clone();
            }
            oCopy.m_oTextBold = this.m_oTextBold;
            oCopy.m_oTextItalic = this.m_oTextItalic;
            oCopy.m_oTextUnderline = this.m_oTextUnderline;
            oCopy.m_oSolution = this.m_oSolution.Copy();
            oCopy.m_bDisplayDescription = this.m_bDisplayDescription;
            oCopy.m_bDisplayUnit = this.m_bDisplayUnit;
            oCopy.m_strDescription = this.m_strDescription;
            oCopy.m_strUnit = this.m_strUnit;
            // The copied alternatives are added through AddAlternative, so they get the copy's
            // PropertyChanged handler.
            foreach (NumberSolution oAlternativ in m_oAlternatives)
            {
                oCopy.AddAlternative(oAlternativ.Copy());
            }
            // Each accepted unit is copied into the list that the copy's constructor created.
            foreach (MathUnit oAcceptUnit in this.m_oAcceptUnits)
            {
                oCopy.m_oAcceptUnits.Add(oAcceptUnit.Copy());
            }
            // A null master unit stays null, so the copy derives it from its Unit on first read.
            oCopy.m_oMasterUnit = this.m_oMasterUnit != null ? this.m_oMasterUnit.Copy() : null;
            oCopy.m_bIsNumericCheck = this.m_bIsNumericCheck;
            oCopy.m_bMustStudentEnterUnit = this.m_bMustStudentEnterUnit;
        }
        #endregion copy

        #region ModifyForPrint
        /// <summary>
        /// Modifiziert eine Instanz mit den entsprechenden Layout-Einstellungen
        /// (einige Objekte darin müssen ggf. ausgeblendet oder geändert werden)
        /// </summary>
        /// <param name="bHideSolution">blendet die [Lösung] aus</param>
        /// <param name="bHideBackground">blendet den Hintergrund aus</param>
        /// <param name="bFontcolorBlack">setzt alle Schriftfarben auf schwarz</param>
        /// <param name="ePreviewMode">gibt an, welcher Modus angezeigt wird</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            // The base class applies its print changes before this element clears solutions or
            // changes colours.
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            if (bHideSolution)
            {
                // Hiding the solution empties the solution text and its sign alternatives, and
                // removes every alternative.
                this.m_oSolution.Solution = String.Empty;
                this.m_oSolution.SignAlternatives.Clear();
                this.OnPropertyChanged("Solution");

                this.m_oAlternatives.Clear();
                this.OnPropertyChanged("Alternatives");
            }
            if (bFontcolorBlack)
            {
                // A null or non-solid brush becomes Brushes.Black. A solid brush keeps its alpha
                // and loses its colour. For example, half-transparent red (A=128, R=255) becomes
                // A=128 black.
                SolidColorBrush oSolidColorBrush = this.m_oForegroundBrush as SolidColorBrush;
                if (Object.ReferenceEquals(oSolidColorBrush, null))
                {
                    this.m_oForegroundBrush = Brushes.Black;
                }
                else
                {
                    this.m_oForegroundBrush = new SolidColorBrush(Color.FromArgb(oSolidColorBrush.Color.A, 0, 0, 0));
                }
                // The field was written directly, so the notification is raised here.
                this.OnPropertyChanged("ForegroundBrush");
            }
        }
        #endregion ModifyForPrint

        #region merge
        /// <summary>
        /// Methode führt die übergebene Instanz in die aktuelle Instanz
        /// </summary>
        /// <param name="oMergeobject">das zusammenzuführende Objekt</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // The as-cast turns a merge object of another type into null, which makes DoMerge
            // throw ArgumentNullException.
            this.DoMerge(oMergeobject as NumberInput);
        }

        /// <summary>
        /// Methode führt die übergebene Instanz in die aktuelle Instanz
        /// </summary>
        /// <param name="oMergeobject">das zusammenzuführende Objekt</param>
        protected void DoMerge(NumberInput oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            // Base data is merged first. Below, each value is assigned through its setter only
            // when it differs, so only real changes raise notifications.
            base.DoMerge(oMergeobject);

            //vertikale Ausrichtung des Textes
            if (oMergeobject.m_oVerticalAlignment != this.m_oVerticalAlignment)
            {
                this.VerticalAlignment = oMergeobject.m_oVerticalAlignment;
            }
            //horizontale Ausrichtung des Textes
            if (oMergeobject.m_oHorizontalAlignment != this.m_oHorizontalAlignment)
            {
                this.HorizontalAlignment = oMergeobject.m_oHorizontalAlignment;
            }
            //Größe des Textes
            if (oMergeobject.m_dTextSize != this.m_dTextSize)
            {
                this.TextSize = oMergeobject.m_dTextSize;
            }
            //Font des Textes
            if (!String.Equals(oMergeobject.m_strTextFont, this.m_strTextFont))
            {
                this.TextFont = oMergeobject.m_strTextFont;
            }
            //Farbe des Textes
            if (Object.ReferenceEquals(oMergeobject.m_oForegroundBrush, null))
            {
                // A null brush in the source clears this brush, unless it is already null.
                if (!Object.ReferenceEquals(this.m_oForegroundBrush, null))
                {
                    this.ForegroundBrush = null;
                }
            }
            else
            {
                // Both brushes are cast to SolidColorBrush and compared by colour. On a
                // difference, a new brush of the source colour is assigned and then frozen. An
                // equal colour assigns nothing.
                if (Object.ReferenceEquals(this.m_oForegroundBrush, null)
                    || !Object.Equals(((SolidColorBrush)this.m_oForegroundBrush).Color, ((SolidColorBrush)oMergeobject.m_oForegroundBrush).Color))
                {
                    this.ForegroundBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oForegroundBrush).Color);
                    this.ForegroundBrush.Freeze();
                }
            }
            //Fett
            if (oMergeobject.m_oTextBold != this.m_oTextBold)
            {
                this.TextBold = oMergeobject.m_oTextBold;
            }
            //Kursiv
            if (oMergeobject.m_oTextItalic != this.m_oTextItalic)
            {
                this.TextItalic = oMergeobject.m_oTextItalic;
            }
            //Unterstrichen
            if (oMergeobject.m_oTextUnderline != this.m_oTextUnderline)
            {
                this.TextUnderline = oMergeobject.m_oTextUnderline;
            }
            //Lösung
            this.m_oSolution.Merge(oMergeobject.m_oSolution);

            // Description and unit values are merged before MustStudentEnterUnit, because setting
            // that flag to true may switch DisplayUnit on again.
            if (oMergeobject.m_bDisplayDescription != m_bDisplayDescription)
            {
                this.DisplayDescription = oMergeobject.m_bDisplayDescription;
            }
            if (oMergeobject.m_bDisplayUnit != m_bDisplayUnit)
            {
                this.DisplayUnit = oMergeobject.m_bDisplayUnit;
            }
            if (!String.Equals(oMergeobject.m_strDescription, m_strDescription))
            {
                this.Description = oMergeobject.m_strDescription;
            }
            if (!String.Equals(oMergeobject.m_strUnit, m_strUnit))
            {
                this.Unit = oMergeobject.m_strUnit;
            }
            //IsNumericCheck
            if (oMergeobject.m_bIsNumericCheck != m_bIsNumericCheck)
            {
                this.IsNumericCheck = oMergeobject.m_bIsNumericCheck;
            }
            if (oMergeobject.m_bMustStudentEnterUnit != m_bMustStudentEnterUnit)
            {
                this.MustStudentEnterUnit = oMergeobject.m_bMustStudentEnterUnit;
            }
            // The MasterUnit getter may first derive a unit from the Unit merged above. If both
            // sides have a unit, the source is merged into ours. If only the source has one, it is
            // copied. Otherwise ours is set to null and is derived again from Unit on the next
            // read.
            if (this.MasterUnit != null && oMergeobject.m_oMasterUnit != null)
            {
                this.MasterUnit.Merge(oMergeobject.m_oMasterUnit);
            }
            else if (this.MasterUnit == null && oMergeobject.m_oMasterUnit != null)
            {
                this.MasterUnit = oMergeobject.m_oMasterUnit.Copy();
            }
            else
            {
                this.MasterUnit = null;
            }

            // Rebuilds the alternatives in the source's order, matching them by Solution string. A
            // matched alternative is merged and kept as the same object; an unmatched one is
            // copied. Ours with no match are dropped. For example, ours "3" and "5" merged with
            // the source's "5" and "7" give the merged "5" and a copy of "7".
            ObservableCollection<NumberSolution> oAlternatives = new ObservableCollection<NumberSolution>();
            Boolean bFound;
            foreach (NumberSolution oNewAlternative in oMergeobject.m_oAlternatives)
            {
                bFound = false;
                foreach (NumberSolution oOldAlternative in this.m_oAlternatives)
                {
                    if (String.Equals(oNewAlternative.Solution, oOldAlternative.Solution))
                    {
                        bFound = true;
                        oOldAlternative.Merge(oNewAlternative);
                        oAlternatives.Add(oOldAlternative);
                        break;
                    }
                }
                if (!bFound)
                {
                    oAlternatives.Add(oNewAlternative.Copy());
                }
            }
            // The setter unsubscribes the old items and then subscribes the new ones, so a kept
            // alternative ends up subscribed exactly once.
            this.Alternatives = oAlternatives;

            // Accepted units are rebuilt the same way, matched by UnitString. A matched unit is
            // kept as it is, not merged.
            ObservableCollection<MathUnit> oAcceptUnits = new ObservableCollection<MathUnit>();
            Boolean bFound2;
            foreach (MathUnit oNewAcceptedUnit in oMergeobject.m_oAcceptUnits)
            {
                bFound2 = false;
                foreach (MathUnit oOldAlternative in this.m_oAcceptUnits)
                {
                    if (String.Equals(oNewAcceptedUnit.UnitString, oOldAlternative.UnitString))
                    {
                        bFound2 = true;
                        oAcceptUnits.Add(oOldAlternative);
                        break;
                    }
                }
                if (!bFound2)
                {
                    oAcceptUnits.Add(oNewAcceptedUnit.Copy());
                }
            }
            this.AcceptUnits = oAcceptUnits;
        }
        #endregion merge

        #region Styles
        /// <summary>
        /// setzt die im LanguageDB angegebene Schriftart in dem Textfeld
        /// </summary>
        public override void ApplyFont(FontFamily oFontFamily, String strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            // When the font name differs, the counter for the page type is increased and the new
            // font is set. Other page types change the font without counting.
            base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
            if (!String.Equals(this.TextFont, strFontName))
            {
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }
                this.TextFont = strFontName;
            }
        }

        /// <summary>
        /// ändert die Schriftgröße in den ExerciseTextboxen
        /// </summary>
        /// <param name="dFontSize">Schriftgröße, wie es im LanguageDB angegeben ist</param>
        public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontSize(dFontSize, oChanges, oPage);
            // The sizes are compared through ValueComparerServices.ComplexEquals, not with ==. A
            // change is counted per page type just as for the font.
            if (!ValueComparerServices.ComplexEquals(this.TextSize, dFontSize))
            {
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }
                this.TextSize = dFontSize;
            }
        }

        /// <summary>
        /// ändert die Schriftfarbe in den ExerciseTextboxen
        /// </summary>
        /// <param name="oBrush">Schriftfarbe, wie es im LanguageDB angegeben ist</param>
        public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontColor(oBrush, oChanges, oPage);
            // A non-solid foreground reaches BrushesEquals as null. A clone is stored, so later
            // changes to the caller's brush do not reach this element.
            if (!FormatServices.BrushesEquals(this.ForegroundBrush as SolidColorBrush, oBrush))
            {
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }
                this.ForegroundBrush = oBrush.Clone();
            }
        }
        #endregion Styles
    }
}
