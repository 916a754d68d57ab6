/*
 * Holds one named standard format: the default font, font size, paragraph spacing, colours and
 * exercise background that are applied to new documents, and stores it as XML. Each colour lives
 * in a single SolidColorBrush field reached by two properties: a brush property for bindings, and
 * a string twin that XmlSerializer writes and that converts through SerializeServices. Save and
 * Load write and read the elements in their Order, Clone copies through the same serialized
 * properties, and ApplyDefaultValues pushes the values onto a FlowDocument. The static
 * line-spacing choices and the lazily built background list are shared by all instances, and the
 * background setter matches names against that list. Most setters raise PropertyChanged so that
 * bound views refresh, including the name-with-state text shown in the dropdown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using TransferFormat.Properties;
using TransferFormat.Tools;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace TransferFormat.StandardFormat
{
    /// <summary>
    /// Standardformate
    /// </summary>
    [Serializable]
    public class StandardFormatValues : INotifyPropertyChanged, IComparable, ICloneable
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_oLog = LogManager.GetLogger(
               System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region private members

         /// <summary>
         /// verschiedene Zeilenabstände
         /// kann nicht mit static readonly initializiert werden, da sonst XML-Serialisierung nicht funktioniert
         /// </summary>
         private static Collection<KeyValuePair<double, string>> s_oLineSpacingCollection;

        /// <summary>
        /// Name 
        /// </summary>
        private string m_strName;

        /// <summary>
        /// Default Font im neuen Format, Zieldokument Default Font wird gesetzt
        /// </summary>
        private string m_strDefaultFont;

        /// <summary>
        /// DefaultSchriftgröße im neuen Format , Zieldokument DefaultSchriftgröße wird gesetzt
        /// Schriftgröße muss nullable sein, da Wert für CompareTo in den Values nicht gesetzt sein muss
        /// </summary>
        private double? m_dDefaultFontSize;

        /// <summary>
        /// Default Schriftfarbe im neuen Format, Zieldokument Default Schriftfarbe wird gesetzt
        /// </summary>
        private SolidColorBrush m_oDefaultFontColor;

        /// <summary>
        /// Default Linienfarbe im neuen Format, Zielobjekte Linienfarbe wird gesetzt
        /// </summary>
        private SolidColorBrush m_oDefaultLineColor;

        /// <summary>
        /// Default Fläche im neuen Format, Zielobjekte Fläche Farbe wird gesetzt
        /// </summary>
        private SolidColorBrush m_oDefaultFillColor;

        /// <summary>
        /// Default Scrollbar im neuen Format, Zielobjekte Scrollbar Farbe im Tool Learning Vocables wird gesetzt
        /// </summary>
        private SolidColorBrush m_oDefaultScrollbarColor;

        /// <summary>
        /// Default Dropzielelement im neuen Format, Zielobjekte Dropzielelement Farbe im Template Bandbreitendropzielen wird gesetzt
        /// </summary>
        private SolidColorBrush m_oDefaultDropTargetElementColor;

        /// <summary>
        /// Default Hintergrundbild im Aufgabentemplate AssignPerfectCreationExercise im neuen Format, das Zielobjekt Hintergrundbild wird gesetzt
        /// </summary>
        private BackgroundImageStruct? m_oDefaultBackgroundImage;

        /// <summary>
        /// Default Abstand zwischen zwei Absätzen im neuen Format, Zieldokument Default Abstand zwischen zwei Absätzen wird gesetzt
        /// </summary>
        private double? m_dDefaultParagraphLineSpacing;

        /// <summary>
        /// Wenn das Format geändert wurde und auf aktuell gesetzt wurde, diese Eigenschaft auf true setzen.
        /// Dadurch wird der Text neben dem Namen um ein * erweitert
        /// </summary>
        private bool m_bIsChanged;

        /// <summary>
        /// ist das Standardformat aktuell? 
        /// Wenn ja wird ein Text (Aktuell) hinter den Namen gehängt (wichig für das Dropdown)
        /// </summary>
        private bool m_bIsCurrent;

        #endregion private members

        /// <summary>
        /// PropertyChanged Event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// löst das PropertyChanged Event aus
        /// </summary>
        /// <param name="strObjectName">betroffene Proerty</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            // PropertyChanged is null while nothing is subscribed, so this check prevents a
            // NullReferenceException when a setter runs on an unbound instance, for example during
            // deserialization or inside Clone.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Statischer Konstruktor
        /// </summary>
        static StandardFormatValues()
        {
            // The static constructor fills the shared line-spacing choices once per AppDomain.
            // Each pair maps a multiplier to the label shown for it, so a selection binds to the
            // double key, and 1.5 appears under its own label.
            s_oLineSpacingCollection = new Collection<KeyValuePair<double, string>>();
            s_oLineSpacingCollection.Add(new KeyValuePair<double, string>(1, "Einfach"));
            s_oLineSpacingCollection.Add(new KeyValuePair<double, string>(1.5, "1,5 Zeilen"));
            s_oLineSpacingCollection.Add(new KeyValuePair<double, string>(2, "Doppelt"));
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public StandardFormatValues()
        {
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 0)]
        public string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                // Setting the same name again skips both the assignment and the events. Otherwise
                // both Name and NameWithChangedState are announced, because the latter is built
                // from Name.
                if (m_strName != value)
                {
                    m_strName = value;
                    OnPropertyChanged("Name");
                    OnPropertyChanged("NameWithChangedState");
                }
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public System.Windows.Media.FontFamily FontFamily
        {
            get
            {
                // The family is resolved anew from FontName on every read, using the application
                // pack URI as base. Nothing is cached here, and the property is not serialized;
                // only FontName is.
                return FontServices.GetFontFamily(FontName, new Uri("pack://application:,,,/"));
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 1)]
        public string FontName
        {
            get
            {
                return m_strDefaultFont;
            }
            set
            {
                // Changing the name changes the derived FontFamily, so that is the property
                // announced. No event is raised for FontName itself.
                m_strDefaultFont = value;
                OnPropertyChanged("FontFamily");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 2)]
        public double FontSize
        {
            get
            {
                // Value throws InvalidOperationException while the nullable field is still unset.
                // FontSize must therefore be assigned, by this setter or by deserialization,
                // before ApplyDefaultValues or Clone reads it.
                return m_dDefaultFontSize.Value;
            }
            set
            {
                m_dDefaultFontSize = value;
                OnPropertyChanged("FontSize");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 3)]
        public double ParagraphLineSpacing
        {
            get
            {
                // Like FontSize, this getter throws until a spacing has been assigned, either
                // directly or from the loaded XML.
                return m_dDefaultParagraphLineSpacing.Value;
            }
            set
            {
                m_dDefaultParagraphLineSpacing = value;
                OnPropertyChanged("ParagraphLineSpacing");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public SolidColorBrush FontColor
        {
            get
            {
                // A fresh brush carrying only the stored Color is returned, so a caller that
                // changes or freezes the result leaves the stored brush untouched. The field must
                // hold a brush first, because a null field has no Color to read.
                return new SolidColorBrush(m_oDefaultFontColor.Color);
            }
            set
            {
                m_oDefaultFontColor = value;
                OnPropertyChanged("FontColor");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 4)]
        public string FontColorForSerialize
        {
            get
            {
                // XmlSerializer writes this string in place of the brush, which is XmlIgnore.
                // Save, Load and Clone therefore all handle the colour in the same string form
                // that SerializeServices produces and parses.
                return SerializeServices.GetSolidColorBrushAsString(m_oDefaultFontColor);
            }
            set
            {
                // A null string clears the brush instead of being passed to the converter. This
                // setter writes the field directly and, unlike FontColor, raises no
                // PropertyChanged.
                if (value == null)
                {
                    m_oDefaultFontColor = null;
                }
                else
                {
                    m_oDefaultFontColor = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public SolidColorBrush LineColor
        {
            get
            {
                // The same copy-on-read pattern as FontColor applies: a new brush built from the
                // stored line colour, which must be set.
                return new SolidColorBrush(m_oDefaultLineColor.Color);
            }
            set
            {
                m_oDefaultLineColor = value;
                OnPropertyChanged("LineColor");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 5)]
        public string LineColorForSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString(m_oDefaultLineColor);
            }
            set
            {
                // A null string clears the line colour without calling the converter, and no event
                // is raised.
                if (value == null)
                {
                    m_oDefaultLineColor = null;
                }
                else
                {
                    m_oDefaultLineColor = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public SolidColorBrush FillColor
        {
            get
            {
                // A new brush is returned with the stored fill colour, so callers cannot alter the
                // stored brush through it.
                return new SolidColorBrush(m_oDefaultFillColor.Color);
            }
            set
            {
                m_oDefaultFillColor = value;
                OnPropertyChanged("FillColor");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 6)]
        public string FillColorForSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString(m_oDefaultFillColor);
            }
            set
            {
                // A null string clears the fill colour. Any other string is parsed by
                // SerializeServices.
                if (value == null)
                {
                    m_oDefaultFillColor = null;
                }
                else
                {
                    m_oDefaultFillColor = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public SolidColorBrush ScrollbarColor
        {
            get
            {
                // A new brush is returned with the stored scrollbar colour, which must be set
                // before this is read.
                return new SolidColorBrush(m_oDefaultScrollbarColor.Color);
            }
            set
            {
                m_oDefaultScrollbarColor = value;
                OnPropertyChanged("ScrollbarColor");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 7)]
        public string ScrollbarColorForSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString(m_oDefaultScrollbarColor);
            }
            set
            {
                // A null string clears the scrollbar colour, and no PropertyChanged is raised.
                if (value == null)
                {
                    m_oDefaultScrollbarColor = null;
                }
                else
                {
                    m_oDefaultScrollbarColor = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public SolidColorBrush DropTargetElementColor
        {
            get
            {
                // A new brush is returned with the stored drop-target colour, which must be set
                // before this is read.
                return new SolidColorBrush(m_oDefaultDropTargetElementColor.Color);
            }
            set
            {
                m_oDefaultDropTargetElementColor = value;
                OnPropertyChanged("DropTargetElementColor");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 8)]
        public string DropTargetElementColorForSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString(m_oDefaultDropTargetElementColor);
            }
            set
            {
                // A null string clears the drop-target colour. Otherwise the string is converted
                // back into a brush.
                if (value == null)
                {
                    m_oDefaultDropTargetElementColor = null;
                }
                else
                {
                    m_oDefaultDropTargetElementColor = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public BackgroundImageStruct BackgroundImage
        {
            get
            {
                // An unset background reads as default(BackgroundImageStruct), so callers get
                // empty fields rather than an exception. BackgroundImageForSerialize reports the
                // same unset state as null instead.
                if (m_oDefaultBackgroundImage == null)
                {
                    return default(BackgroundImageStruct);
                }
                else
                {
                    return m_oDefaultBackgroundImage.Value;
                }
            }
            set
            {
                // Storing into the nullable field marks the background as set, even when the
                // assigned struct is the default value.
                m_oDefaultBackgroundImage = value;
                OnPropertyChanged("BackgroundImage");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlElement(Order = 9)]
        public string BackgroundImageForSerialize
        {
            get
            {
                // Only DisplayName is written. On load the file URI is rebuilt from
                // PossibleBackgrounds, so a saved format still finds its image after the
                // application directory moves.
                if (m_oDefaultBackgroundImage == null)
                {
                    return null;
                }
                else
                {
                    return m_oDefaultBackgroundImage.Value.DisplayName;
                }
            }
            set
            {
                bool boolFound = false;

                string tmpBackgroundName = value;

                // The first pass tries the given name, compared case-insensitively. If nothing
                // matches, the next pass tries Whiteboard, which is in the list, so the loop ends
                // after at most two passes. For example, "blau" matches Blau at once, while
                // "Unknown" or null ends with Whiteboard.
                do
                {
                    foreach (BackgroundImageStruct item in PossibleBackgrounds)
                    {
                        if (string.Equals(item.DisplayName, tmpBackgroundName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Assigning through BackgroundImage rather than the field also raises
                            // PropertyChanged for BackgroundImage.
                            BackgroundImage = item;
                            boolFound = true;
                            // break leaves only the foreach; the do-while then stops because
                            // boolFound is true.
                            break;
                        }
                    }
                    if (!boolFound)
                    {
                        // im PossibleBackgrounds wurde der Name nicht gefunden
                        // auf Whiteboard setzen und erneut prüfen
                        tmpBackgroundName = "Whiteboard";
                    }
                } while (!boolFound);
            }
        }

        /// <summary>
        /// enthält das Standardformat den Hintergrund?
        /// </summary>
        [XmlIgnore()]
        public bool IsApplicationStyle { get; set; }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public bool IsChanged
        {
            get
            {
                return m_bIsChanged;
            }
            set
            {
                // The events fire even when the flag keeps its value. NameWithChangedState is
                // announced too, because its star suffix depends on this flag.
                m_bIsChanged = value;
                OnPropertyChanged("IsChanged");
                OnPropertyChanged("NameWithChangedState");
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public bool IsCurrent
        {
            get
            {
                return m_bIsCurrent;
            }
            set
            {
                // As with IsChanged, NameWithChangedState is announced, because its "(aktuell)"
                // suffix depends on this flag.
                m_bIsCurrent = value;
                OnPropertyChanged("IsCurrent");
                OnPropertyChanged("NameWithChangedState");
            }
        }

        /// <summary>
        /// Name (aktuell *)
        /// </summary>
        [XmlIgnore()]
        public string NameWithChangedState
        {
            get
            {
                // For example, Name "Standard" with both flags true gives "Standard (aktuell) *".
                // The current marker is appended before the change star.
                string strReturnValue = Name;
                if (IsCurrent == true) strReturnValue += " (aktuell)";
                if (IsChanged == true) strReturnValue += " *";
                return strReturnValue;
            }
        }

        /// <summary>
        /// Details siehe Membervariable
        /// </summary>
        [XmlIgnore()]
        public static Collection<KeyValuePair<double, string>> PossibleLineSpacing
        {
            get
            {
                // The one shared collection is handed out, not a copy, so an entry added by any
                // caller appears for every instance.
                return s_oLineSpacingCollection;
            }
        }

        /// <summary>
        /// gibt die möglichen Schriftarten aus
        /// </summary>
        [XmlIgnore()]
        public static ReadOnlyCollection<FontFamily> PossibleFonts
        {
            get
            {
                // The list comes straight from FontServices, and this class keeps no copy of its
                // own.
                return FontServices.PossibleFonts;
            }
        }

        /// <summary>
        /// möglicher Hintergrund im Aufgabentemplate
        /// </summary>
        private static ReadOnlyCollection<BackgroundImageStruct> s_oPossibleBackgrounds;

        /// <summary>
        /// möglicher Hintergrund im Aufgabentemplate
        /// </summary>
        [XmlIgnore()]
        public static ReadOnlyCollection<BackgroundImageStruct> PossibleBackgrounds
        {
            get
            {
                // The list is built on first use and then reused. Its URIs are therefore fixed
                // from the AppDomain base directory as it was at that first read.
                if (s_oPossibleBackgrounds == null)
                {
                    s_oPossibleBackgrounds = new ReadOnlyCollection<BackgroundImageStruct>(GetPossibleExerciseBackgrounds());
                }
                return s_oPossibleBackgrounds;
            }
        }

        /// <summary>
        /// speichert das Standardformat
        /// </summary>
        /// <param name="strFilename"></param>
        public void Save(string strFilename)
        {
            FileStream oFile = null;
            try
            {
                // FileMode.Create replaces an existing file of the same name. The finally block
                // closes the stream even when serialization throws, and that exception then
                // reaches the caller, unlike in Load.
                oFile = new FileStream(strFilename, FileMode.Create, FileAccess.Write);
                // Only public read-write members not marked XmlIgnore are written, in Order: Name,
                // FontName, FontSize, ParagraphLineSpacing, the five colour strings, then the
                // background name.
                XmlSerializer oXmlSerializer = new XmlSerializer(typeof(StandardFormatValues));
                oXmlSerializer.Serialize(oFile, this);
            }
            finally
            {
                if (oFile != null)
                {
                    oFile.Close();
                }
            }
        }

        /// <summary>
        /// lädt das Standardformat
        /// </summary>
        /// <param name="strFilename"></param>
        /// <returns></returns>
        static public StandardFormatValues Load(string strFilename)
        {
            FileStream oFile = null;
            try
            {
                // FileMode.Open throws for a missing file, and the catch below logs that failure
                // like any other.
                oFile = new FileStream(strFilename, FileMode.Open, FileAccess.Read);
                XmlSerializer oXmlSerializer = new XmlSerializer(typeof(StandardFormatValues));
                XmlReaderSettings oSettings = new XmlReaderSettings();
                // With DTDs prohibited and no resolver, the reader neither processes document type
                // declarations nor fetches external resources. A file that contains a DTD throws
                // and ends in the catch.
                oSettings.DtdProcessing = DtdProcessing.Prohibit;
                oSettings.XmlResolver = null;
                XmlReader oReader = XmlReader.Create(oFile, oSettings);
                StandardFormatValues oValues = oXmlSerializer.Deserialize(oReader) as StandardFormatValues;
                // Files under the application base directory are flagged as application styles,
                // and all others as user styles. The test is a plain prefix check on the path
                // string as given, so a relative path does not match.
                if (strFilename.StartsWith(AppDomain.CurrentDomain.BaseDirectory))
                {
                    oValues.IsApplicationStyle = true;
                }
                else
                {
                    oValues.IsApplicationStyle = false;
                }
                return oValues;
            }
            catch (Exception oEx)
            {
                // Any failure, from a missing file to malformed XML, is logged and turned into a
                // null return, so callers must check the result.
                s_oLog.Error("Fehler beim Laden des Standardformates " + strFilename, oEx);
            }
            finally
            {
                if (oFile != null)
                {
                    oFile.Close();
                }
            }

            // This line is reached only after an exception has been logged; a successful load
            // returns inside the try block.
            return null;
        }

        /// <summary>
        /// Dateiname Standardformate
        /// </summary>
        /// <param name="strFormatName"></param>
        /// <returns></returns>
        static public string GetFileName4Store(string strFormatName)
        {
            // Spaces and characters that Windows forbids in file names become underscores, and no
            // extension is added. For example, "Klasse 5/a: Deutsch" becomes
            // "Klasse_5_a__Deutsch". Names that differ only in these characters map to the same
            // file name.
            strFormatName = strFormatName.Replace(" ", "_");
            strFormatName = strFormatName.Replace("/", "_");
            strFormatName = strFormatName.Replace("\\", "_");
            strFormatName = strFormatName.Replace("?", "_");
            strFormatName = strFormatName.Replace(":", "_");
            strFormatName = strFormatName.Replace("*", "_");
            strFormatName = strFormatName.Replace("<", "_");
            strFormatName = strFormatName.Replace(">", "_");
            strFormatName = strFormatName.Replace("\"", "_");
            strFormatName = strFormatName.Replace("|", "_");
            return strFormatName;
        }

        /// <summary>
        /// sollte bei create Dokument aufgerufen werden
        /// </summary>
        /// <param name="oFlowDocument">Dokument</param>
        /// <param name="dLinespacingmultiplicator">Zeilenabstand der Texte</param>
        public void ApplyDefaultValues(FlowDocument oFlowDocument, double dLinespacingmultiplicator)
        {
            // FontFamily is resolved, and FontColor copied, at the moment of each read, so the
            // document gets its own brush instance.
            oFlowDocument.FontFamily = this.FontFamily;
            oFlowDocument.Foreground = this.FontColor;
            oFlowDocument.FontSize = this.FontSize;
            // The line height is the font size scaled by the paragraph spacing and by the caller's
            // multiplier. For FontSize 12, spacing 1.5 and multiplier 1.2, it is 12 * 1.5 * 1.2 =
            // 21.6. FontSize and ParagraphLineSpacing must both be set, or their getters throw.
            oFlowDocument.LineHeight = this.FontSize * this.ParagraphLineSpacing * dLinespacingmultiplicator;
        }

        /// <summary>
        /// Backgroundbilder, wird in den PossibleBackgrounds Array gesetzt
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<BackgroundImageStruct> GetPossibleExerciseBackgrounds()
        {
            // Each call builds a new collection of eleven backgrounds whose images lie under
            // res\Images in the application base directory. Whiteboard must stay in this list,
            // because BackgroundImageForSerialize falls back to it and would otherwise keep
            // looping.
            ObservableCollection<BackgroundImageStruct> oDataColl = new ObservableCollection<BackgroundImageStruct>()
            {
                new BackgroundImageStruct() {
                    // DisplayName is the key that loading matches case-insensitively, so renaming
                    // an entry makes formats saved under the old name fall back to Whiteboard.
                    DisplayName = "Whiteboard",
                    OriginalFileName = "Whiteboard",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\whiteboard.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Beige",
                    OriginalFileName = "Beige",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\Beige.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Blau",
                    OriginalFileName = "Blau",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\Blau.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Brombeer",
                    OriginalFileName = "Brombeer",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\Brombeer.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Flaschengrün",
                    OriginalFileName = "Flaschengrün",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\Flasche.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Gelb",
                    OriginalFileName = "Gelb",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\Gelb.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Grün",
                    OriginalFileName = "Grün",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\Gruen.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Orange",
                    OriginalFileName = "Orange",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\Orange.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Tafel",
                    OriginalFileName = "Tafel",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\chalkboard.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Millimeterpapier",
                    OriginalFileName = "Millimeterpapier",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\millimeterpaper.jpg")
                },
                new BackgroundImageStruct() {
                    DisplayName = "Papyrus",
                    OriginalFileName = "Papyrus",
                    File = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\res\\Images\\oldpaper.jpg")
                }
            };
            return oDataColl;
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>Compare-Ergebnis</returns>
        public int CompareTo(object obj)
        {
            if (obj is StandardFormatValues)
            {
                StandardFormatValues oGiven = obj as StandardFormatValues;

                // Formats are ordered by Name alone, using culture-sensitive string comparison.
                // Two formats with equal names compare as 0 whatever their other values.
                return this.Name.CompareTo(oGiven.Name);
            }

            // Any other object, including null, gets -1, so this instance sorts before it.
            return -1;
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // Controls that show the object without a template list the bare name, without the
            // current or changed marker.
            return Name;
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Kopie des Objekts</returns>
        public object Clone()
        {
            // The copy is filled through the setters, whose events reach no subscriber yet.
            // IsChanged, IsCurrent and IsApplicationStyle are not copied and start as false.
            StandardFormatValues oCopy = new StandardFormatValues();

            oCopy.Name = this.Name;
            oCopy.FontName = this.FontName;
            // Both values are read through non-nullable getters, so the source must have font size
            // and paragraph spacing set.
            oCopy.FontSize = this.FontSize;
            oCopy.ParagraphLineSpacing = this.ParagraphLineSpacing;
            // Colours are copied through their serialized string form, the same path that Save and
            // Load use.
            oCopy.FontColorForSerialize = this.FontColorForSerialize;
            oCopy.LineColorForSerialize = this.LineColorForSerialize;
            oCopy.FillColorForSerialize = this.FillColorForSerialize;
            oCopy.ScrollbarColorForSerialize = this.ScrollbarColorForSerialize;
            oCopy.DropTargetElementColorForSerialize = this.DropTargetElementColorForSerialize;
            // An unset background reads here as null, and the setter then falls back to
            // Whiteboard. A copy of a format without a background therefore has Whiteboard set.
            oCopy.BackgroundImageForSerialize = this.BackgroundImageForSerialize;

            return oCopy;
        }
    }
}
