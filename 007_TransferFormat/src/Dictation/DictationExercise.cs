using System;
using System.IO;
using System.IO.Packaging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.Cloze;
using TransferFormat.ContentType;
using TransferFormat.Tools;

namespace TransferFormat.Dictation
{
	/// <summary>
	/// Diktat.
	/// </summary>
	public class DictationExercise : Exercise
	{
		#region * *  Properties * *

		/// <summary>
		/// Der Quellpfad zur Datei, die beim ersten Speichern kopiert wird.
		/// </summary>
		private Uri m_oSoundUri;
		/// <summary>
		/// Der Quellpfad zur Datei, die beim ersten Speichern kopiert wird.
		/// </summary>
		[XmlIgnore()]
		public Uri SoundUri
		{
			get
			{
				return this.m_oSoundUri;
			}
			set
			{
				this.m_oSoundUri = value;
				// Captures the file name derived from the new URI so OriginalSoundFileName follows
				// every sound change made through this setter.
				this.OriginalSoundFileName = this.SoundFileName;
				this.OnPropertyChanged("SoundUriAsString");
				this.OnPropertyChanged("SoundUri");
				this.OnPropertyChanged("SoundFileName");
			}
		}

		/// <summary>
		/// Der Name der Tondatei als string.
		/// </summary>
		/// <remarks>Diese Eigenschaft greift auf das Property <see cref="SoundUri"/> zu.</remarks>
		[XmlElement(Order = 1)]
		public string SoundFileName
		{
			get
			{
				if (!object.ReferenceEquals(this.m_oSoundUri, null))
				{
					if (this.m_oSoundUri.IsAbsoluteUri)
					{
						// An absolute URI yields its last segment unescaped, so a path ending in
						// "Mein%20Ton.mp3" gives "Mein Ton.mp3".
						return Uri.UnescapeDataString(this.m_oSoundUri.Segments[this.m_oSoundUri.Segments.Length - 1]);
					}
					else
					{
						// A relative URI is built as ResourcePath plus the name, so stripping
						// ResourcePath returns the bare name stored in the XML.
						return this.m_oSoundUri.OriginalString.Replace(ExerciseChain.ResourcePath, "");
					}
				}
				else
				{
					// An unset sound serializes as an empty element rather than being omitted.
					return string.Empty;
				}
			}
			set
			{
				// Deserialization always produces a relative URI under ExerciseChain.ResourcePath;
				// CopyResourcesToTemp later swaps it for a temp-folder location.
				this.m_oSoundUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
				// Set after the URI so the name read back from XML is kept even though the getter
				// recomputes it.
				this.OriginalSoundFileName = value;
				this.OnPropertyChanged("SoundUriAsString");
				this.OnPropertyChanged("SoundUri");
				this.OnPropertyChanged("SoundFileName");
			}
		}

		/// <summary>
		/// Der komplette Pfad der Tondatei als string.
		/// </summary>
		/// <remarks>Diese Eigenschaft greift auf das Property <see cref="SoundUri"/> zu.</remarks>
		[XmlIgnore()]
		public string SoundUriAsString
		{
			get
			{
				if (object.ReferenceEquals(this.m_oSoundUri, null))
				{
					return string.Empty;
				}
				else
				{
					return this.m_oSoundUri.OriginalString;
				}
			}
		}

		/// <summary>
		/// Der Name der Originaldatei.
		/// </summary>
		private string m_strOriginalSoundFileName = string.Empty;
		/// <summary>
		/// Der Name der Originaldatei.
		/// </summary>
		/// <remarks>Verwendet für das Speichern im Autor. Alle Ressourcen die im Autor verwendet werden liegen
		/// zu Beginn der Bearbeitung im Ordner Game\temp des Autors, wenn die Datei noch nicht gespeichert wurde.
		/// Wird die Datei gespeichert wird auch dieses Element gespeichert und im Package wird ein Ordner
		/// Daten\temp existieren. Mit diesem Element bleibt die Datei im Package und der Pfad
		/// vom temporären Verzeichnis geht verloren.
		/// Wird eine Datei geladen wird dieses Element ausgelesen und wenn die Datei sich nicht im temp
		/// Verzeichnis (des aktuellen Autoren) befindet wird stattdessen dieser Name wiederverwendet.
		/// Achtung: Solange keine Datei ausgewählt wird müssen entsprechende Maßnahmen getroffen werden.
		/// So kommt es sonst zu Exceptions.</remarks>
		[XmlElement(Order = 2)]
		public string OriginalSoundFileName
		{
			get
			{
				if (!string.IsNullOrEmpty(this.SoundUriAsString))
				{
					// FileInfo is used only to split the stored string into directory and name;
					// the file does not need to exist.
					FileInfo oTestFile = new FileInfo(this.SoundUriAsString);
					if (!string.IsNullOrEmpty(this.m_strTempPath))
					{
						DirectoryInfo oTempPath = new DirectoryInfo(this.m_strTempPath);
						// A sound still in the author's temp folder carries a generated location,
						// so the remembered original name is returned instead of the temp file
						// name.
						if (HelperClass.CompareDirectoryPath(oTestFile.Directory, oTempPath))
						{
							return this.m_strOriginalSoundFileName;
						}
					}
					// Outside the temp folder the file's own name is the original name.
					return oTestFile.Name;
				}
				else
				{
					// Null rather than empty, so XmlSerializer omits the element when no sound is
					// set.
					return null;
				}
			}
			set
			{
				this.m_strOriginalSoundFileName = value;
				this.OnPropertyChanged("OriginalSoundFileName");
			}
		}

		private string m_strDictationText = string.Empty;
		[XmlElement(Order = 3)]
		public string DictationText
		{
			get
			{
				return this.m_strDictationText;
			}
			set
			{
				// Skipping equal values avoids a change notification and a dirty editor state when
				// nothing changed.
				if (string.Equals(this.m_strDictationText, value))
				{
					return;
				}

				this.m_strDictationText = value;
				this.OnPropertyChanged("DictationText");
			}
		}

		private Collection<Breach> m_oAlternativTexts;
		[XmlIgnore()]
		public Collection<Breach> AlternativTexts
		{
			get
			{
				return this.m_oAlternativTexts;
			}
			set
			{
				this.m_oAlternativTexts = value;
				this.OnPropertyChanged("AlternativTexts");
			}
		}

		private Collection<ParsingError> m_oErrors;
		[XmlIgnore()]
		public Collection<ParsingError> ParsingErrors
		{
			get
			{
				return this.m_oErrors;
			}
			set
			{
				this.m_oErrors = value;
				this.OnPropertyChanged("ParsingErrors");
			}
		}

		private ObservableCollection<DictationBreak> m_oDictationBreaks = new ObservableCollection<DictationBreak>();
		[XmlElement(Order = 4)]
		public ObservableCollection<DictationBreak> DictationBreaks
		{
			get
			{
				return this.m_oDictationBreaks;
			}
			set
			{
				this.m_oDictationBreaks = value;
				this.OnPropertyChanged("DictationBreaks");
				// Renumbering runs after the notification, so listeners see the new collection
				// before its Number values are reassigned.
				this.RenumberBreaks();
			}
		}
		/// <summary>
		/// Löscht die Fragenpausen, die im Dictation zur Verfügung stehen.
		/// </summary>
		public void ClearDictationBreaks()
		{
			// Clear raises a Reset whose OldItems is null, so the cleared breaks keep their
			// PropertyChanged handlers.
			this.m_oDictationBreaks.Clear();
			this.OnPropertyChanged("DictationBreaks");
		}

		/// <summary>
		/// Schriftfarbe des Diktates.
		/// </summary>
		private Brush m_oTextBrush = Brushes.Black;
		/// <summary>
		/// Schriftfarbe des Diktates.
		/// </summary>
		[XmlIgnore()]
		public Brush TextBrush
		{
			get
			{
				return this.m_oTextBrush;
			}
			set
			{
				if (object.Equals(this.m_oTextBrush, value))
				{
					return;
				}

				this.m_oTextBrush = value;
				this.OnPropertyChanged("TextBrush");
			}
		}

		/// <summary>
		/// Schriftfarbe des Diktates. Nur für XML Serialisierung. Alle anderen Schreibzugriffe über die
		/// Eigenschaft <see cref="TextBrush"/>.
		/// </summary>
		/// <remarks>Dieser String stellt den Hex-Wert der Farbe dar.</remarks>
		[XmlElement(Order = 5)]
		public string ForegroundBrushForSerialize
		{
			get
			{
				// The cast yields null for a non-solid brush, so only SolidColorBrush colours
				// survive saving.
				return SerializeServices.GetSolidColorBrushAsString(this.m_oTextBrush as SolidColorBrush);
			}
			set
			{
				if (value == null)
				{
					// A null element leaves the text without a brush; no change notification is
					// raised here or in the non-null branch.
					this.m_oTextBrush = null;
					return;
				}

				this.m_oTextBrush = SerializeServices.GetSolidColorBrushFromString(value);
			}
		}

		/// <summary>
		/// Schriftweite des Diktates.
		/// </summary>
		private FontWeight m_iTextBold = FontWeights.Normal;
		/// <summary>
		/// Schriftweite des Diktates.
		/// </summary>
		[XmlIgnore()]
		public FontWeight TextBold
		{
			get
			{
				return this.m_iTextBold;
			}
			set
			{
				if (object.Equals(this.m_iTextBold, value))
				{
					return;
				}

				this.m_iTextBold = value;
				this.OnPropertyChanged("TextBold");
			}
		}

		/// <summary>
		/// Schriftweite des Diktates.
		/// </summary>
		/// <remarks>Nur für XML Serialisierung. Alle anderen Schreibzugriffe über die
		/// Eigenschaft <see cref="TextBold"/>.</remarks>
		[XmlElement(Order = 6)]
		public bool TextBoldForSerialize
		{
			get
			{
				// Any weight other than Normal saves as bold and reloads as Bold, so a SemiBold
				// weight becomes Bold after a round trip.
				if (this.m_iTextBold == FontWeights.Normal)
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
					this.m_iTextBold = FontWeights.Bold;
				}
				else
				{
					this.m_iTextBold = FontWeights.Normal;
				}
				this.OnPropertyChanged("TextBold");
			}
		}

		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		/// <remarks>Standard : False</remarks>
		private FontStyle m_iTextItalic = FontStyles.Normal;
		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		[XmlIgnore()]
		public FontStyle TextItalic
		{
			get
			{
				return this.m_iTextItalic;
			}
			set
			{
				if (object.Equals(this.m_iTextItalic, value))
				{
					return;
				}

				this.m_iTextItalic = value;
				this.OnPropertyChanged("TextItalic");
			}
		}

		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		/// <remarks>Nur für XML Serialisierung. Alle anderen Schreibzugriffe über die
		/// Eigenschaft <see cref="TextItalic"/>.</remarks>
		[XmlElement(Order = 7)]
		public bool TextItalicForSerialize
		{
			get
			{
				// Any style other than Normal saves as true and reloads as Italic, so Oblique
				// becomes Italic after a round trip.
				if (this.m_iTextItalic == FontStyles.Normal)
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
					this.m_iTextItalic = FontStyles.Italic;
				}
				else
				{
					this.m_iTextItalic = FontStyles.Normal;
				}
				this.OnPropertyChanged("TextItalic");
			}
		}

		/// <summary>
		/// Schriftgröße des Diktates.
		/// </summary>
		/// <remarks>Standard 14 Pt.</remarks>
		private double m_dTextSize = 14;
		[XmlElement(Order = 8)]
		public double TextSize
		{
			get
			{
				return this.m_dTextSize;
			}
			set
			{
				if (object.Equals(this.m_dTextSize, value))
				{
					return;
				}

				this.m_dTextSize = value;
				this.OnPropertyChanged("TextSize");
			}
		}

		private string m_strTextFont = "Comic Sans MS";
		[XmlElement(Order = 9)]
		public string TextFont
		{
			get
			{
				return this.m_strTextFont;
			}
			set
			{
				if (string.Equals(this.m_strTextFont, value))
				{
					return;
				}
				this.m_strTextFont = value;
				this.OnPropertyChanged("TextFont");
			}
		}

		/// <summary>
		/// Schriftfarbe des Diktates.
		/// </summary>
		private Brush m_oControlTextBrush = Brushes.Red;
		/// <summary>
		/// Schriftfarbe des Diktates.
		/// </summary>
		[XmlIgnore()]
		public Brush ControlTextBrush
		{
			get
			{
				return this.m_oControlTextBrush;
			}
			set
			{
				// Compares colours rather than references, so assigning an equal colour in a new
				// brush raises no notification. Non-null brushes must be SolidColorBrush or the
				// cast yields null and the Color access throws.
				if ((this.m_oControlTextBrush == null && value != null) ||
					(this.m_oControlTextBrush != null && value == null) ||
					(this.m_oControlTextBrush != null && value != null && (this.m_oControlTextBrush as SolidColorBrush).Color !=
						(value as SolidColorBrush).Color))
				{
					this.m_oControlTextBrush = value;
					this.OnPropertyChanged("ControlTextBrush");
				}
			}
		}

		/// <summary>
		/// Schriftfarbe des Diktates. Nur für XML Serialisierung. Alle anderen Schreibzugriffe über die
		/// Eigenschaft <see cref="ControlTextBrush"/>.
		/// </summary>
		/// <remarks>Dieser String stellt den Hex-Wert der Farbe dar.</remarks>
		[XmlElement(Order = 11)]
		public string ControlTextBrushForSerialize
		{
			get
			{
				return SerializeServices.GetSolidColorBrushAsString(this.m_oControlTextBrush as SolidColorBrush);
			}
			set
			{
				if (value == null)
				{
					this.m_oControlTextBrush = null;
					return;
				}
				this.m_oControlTextBrush = SerializeServices.GetSolidColorBrushFromString(value);
			}
		}


		/// <summary>
		/// Schriftweite des Diktates.
		/// </summary>
		private FontWeight m_oControlTextBold = FontWeights.Normal;
		/// <summary>
		/// Schriftweite des Diktates.
		/// </summary>
		[XmlIgnore()]
		public FontWeight ControlTextBold
		{
			get
			{
				return this.m_oControlTextBold;
			}
			set
			{
				if (this.m_oControlTextBold != value)
				{
					this.m_oControlTextBold = value;
					this.OnPropertyChanged("ControlTextBold");
				}
			}
		}

		/// <summary>
		/// Schriftweite des Diktates.
		/// </summary>
		/// <remarks>Nur für XML Serialisierung. Alle anderen Schreibzugriffe über die
		/// Eigenschaft <see cref="ControlTextBold"/>.</remarks>
		[XmlElement(Order = 12)]
		public bool ControlTextBoldForSerialize
		{
			get
			{
				if (this.m_oControlTextBold == FontWeights.Normal)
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
					this.m_oControlTextBold = FontWeights.Bold;
				}
				else
				{
					this.m_oControlTextBold = FontWeights.Normal;
				}
				this.OnPropertyChanged("ControlTextBold");
			}
		}

		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		/// <remarks>Standard: False</remarks>
		private FontStyle m_oControlTextItalic = FontStyles.Normal;
		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		[XmlIgnore()]
		public FontStyle ControlTextItalic
		{
			get
			{
				return this.m_oControlTextItalic;
			}
			set
			{
				if (this.m_oControlTextItalic != value)
				{
					this.m_oControlTextItalic = value;
					this.OnPropertyChanged("ControlTextItalic");
				}
			}
		}

		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		/// <remarks>Nur für XML Serialisierung. Alle anderen Schreibzugriffe über die
		/// Eigenschaft <see cref="ControlTextItalic"/>.</remarks>
		[XmlElement(Order = 13)]
		public bool ControlTextItalicForSerialize
		{
			get
			{
				if (this.m_oControlTextItalic == FontStyles.Normal)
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
					this.m_oControlTextItalic = FontStyles.Italic;
				}
				else
				{
					this.m_oControlTextItalic = FontStyles.Normal;
				}
				this.OnPropertyChanged("ControlTextItalic");
			}
		}

		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		/// <remarks>Standard: False</remarks>
		private TextDecorationCollection m_oControlTextUnderline = new TextDecorationCollection();
		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		[XmlIgnore()]
		public TextDecorationCollection ControlTextUnderline
		{
			get
			{
				return this.m_oControlTextUnderline;
			}
			set
			{
				if (this.m_oControlTextUnderline != value)
				{
					this.m_oControlTextUnderline = value;
					this.OnPropertyChanged("ControlTextUnderline");
				}
			}
		}

		/// <summary>
		/// Schriftform des Diktates.
		/// </summary>
		/// <remarks>Nur für XML Serialisierung. Alle anderen Schreibzugriffe über die
		/// Eigenschaft <see cref="ControlTextUnderline"/>.</remarks>
		[XmlElement(Order = 14)]
		public bool ControlTextUnderlineForSerialize
		{
			get
			{
				// Compares against the shared TextDecorations.Underline instance by reference, so
				// a collection built elsewhere with the same underline saves as false.
				if(this.m_oControlTextUnderline == TextDecorations.Underline)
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
					this.m_oControlTextUnderline = TextDecorations.Underline;
				}
				else
				{
					// False stores null, not an empty collection, so code reading
					// ControlTextUnderline after loading must expect null.
					this.m_oControlTextUnderline = null;
				}
				this.OnPropertyChanged("ControlTextUnderline");
			}
		}

		/// <summary>
		/// Schriftgröße des Diktates.
		/// </summary>
		/// <remarks>Standard 20 Pt.</remarks>
		private double m_dControlTextSize = 20;
		[XmlElement(Order = 15)]
		public double ControlTextSize
		{
			get
			{
				return this.m_dControlTextSize;
			}
			set
			{
				if (this.m_dControlTextSize != value)
				{
					this.m_dControlTextSize = value;
					this.OnPropertyChanged("ControlTextSize");
				}
			}
		}

		private string m_strControlTextFont = "Arial";
		[XmlElement(Order = 16)]
		public string ControlTextFont
		{
			get
			{
				return this.m_strControlTextFont;
			}
			set
			{
				if (this.m_strControlTextFont != value)
				{
					this.m_strControlTextFont = value;
					this.OnPropertyChanged("ControlTextFont");
				}
			}
		}

		private double m_dParagraphLineSpacing = 1.0;
		[XmlElement(Order = 17)]
		public double ParagraphLineSpacing
		{
			get
			{
				return this.m_dParagraphLineSpacing;
			}
			set
			{
				this.m_dParagraphLineSpacing = value;
				this.OnPropertyChanged("ParagraphLineSpacing");
			}
		}

		/// <summary>
		/// Soll die Zeichensetzung geprüft werden?
		/// </summary>
		/// <remarks>Standard: True</remarks>
		private bool m_bCheckPunctuation = true;
		/// <summary>
		/// Order 10 places this element between TextFont and ControlTextBrushForSerialize in the
		/// XML, whatever its position in the class.
		/// </summary>
		[XmlElement(Order = 10)]
		public virtual bool CheckPunctuation
		{
			get
			{
				return this.m_bCheckPunctuation;
			}
			set
			{
				this.m_bCheckPunctuation = value;
				this.OnPropertyChanged("CheckPunctuation");
			}
		}
		#endregion

		#region * *  Constructors * *

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="DictationExercise"/> Klasse. 
		/// </summary>
		/// <param name="strTempPath">Der Pfad, wo Ressourcen, die bei Diktaten verwendet werden, gespeichert werden.</param>
		public DictationExercise(string strTempPath)
			: base(strTempPath)
		{
			// Only this initial collection is hooked here; DoMerge hooks the collection it
			// assigns, the DictationBreaks setter does not.
			this.m_oDictationBreaks.CollectionChanged += new NotifyCollectionChangedEventHandler(DictationBreaks_CollectionChanged);
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="DictationExercise"/> Klasse, ohne einen temporären Ordner zu setzen.
		/// </summary>
		/// <remarks>Muss entweder mit dem Constructor <see cref="DictationExercise(string)"/> überladen werden
		/// oder man muss hinterher die Property <see cref="Exercise.TempPath"/> setzen.</remarks>
		public DictationExercise()
			: this(string.Empty)
		{
		}

		#endregion

		#region * *  Properties for Events * *

		void DictationBreaks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (!object.ReferenceEquals(e.OldItems, null))
			{
				foreach (DictationBreak oDictationBreak in e.OldItems)
				{
					// Unhooking removed breaks keeps them from forwarding changes to an exercise
					// they no longer belong to.
					oDictationBreak.PropertyChanged -= DictationBreak_PropertyChanged;
				}
			}

			if (!object.ReferenceEquals(e.NewItems, null))
			{
				foreach (DictationBreak oDictationBreak in e.NewItems)
				{
					oDictationBreak.PropertyChanged += DictationBreak_PropertyChanged;
				}
			}
			
			// Any add, remove or move of a break is reported as a change to "Solution".
			this.OnPropertyChanged("Solution");
		}

		void DictationBreak_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// A break's property name is forwarded unchanged, so a break changing "Number" is
			// reported as this exercise's "Number".
			this.OnPropertyChanged(e.PropertyName);
		}

		#endregion

		#region * *  Methods * *

		/// <summary>
		/// Hinzufügen eines <see cref="DictationBreak"/>.
		/// </summary>
		/// <param name="oDictationBreak"><see cref="DictationBreak"/>.</param>
		/// <remarks>Der Index des Dictationbreak wird dabei gesetzt.</remarks>
		public void AddDictationBreak(DictationBreak oDictationBreak)
		{
			// Stays true only when no existing break has a later or equal time, meaning the new
			// break belongs at the end.
			bool fAddSuffixVariableByAuthor = true;
			for (int i = 0; i < this.m_oDictationBreaks.Count; i++)
			{
				int iCompareResult = this.m_oDictationBreaks[i].BreakTime.CompareTo(oDictationBreak.BreakTime);
				// A break with a time already in the list is dropped silently, so two breaks never
				// share a time.
				if (iCompareResult == 0)
				{
					fAddSuffixVariableByAuthor = false;
					break;
				}
				// The list is kept sorted by BreakTime, so inserting before the first later break
				// keeps it ordered; with times 2, 5, 9 a new 6 goes to index 2.
				if (iCompareResult > 0)
				{
					this.m_oDictationBreaks.Insert(i, oDictationBreak);
					fAddSuffixVariableByAuthor = false;
					break;
				}
			}
			if (fAddSuffixVariableByAuthor)
				this.m_oDictationBreaks.Add(oDictationBreak);
			this.OnPropertyChanged("DictationBreaks");
			// Numbers are 1-based list positions and must be reassigned after any insert, since an
			// insert shifts every later break.
			this.RenumberBreaks();
		}

		/// <summary>
		/// Löschen eines <see cref="DictationBreak"/> aus der Liste der erstellten <see cref="DictationBreak"/>.
		/// </summary>
		/// <param name="oDictationBreak">Das zu löschende <see cref="DictationBreak"/>.</param>
		/// <remarks>Die Indizes der darauf folgenden <see cref="DictationBreak"/> werden neu geordnet.</remarks>
		public void RemoveDictationBreak(DictationBreak oDictationBreak)
		{
			// Removing a break that is not in the list changes nothing, but the notification and
			// renumbering still run.
			this.m_oDictationBreaks.Remove(oDictationBreak);
			this.OnPropertyChanged("DictationBreaks");
			this.RenumberBreaks();
		}

		/// <summary>
		/// Alternativtexte werden im <see cref="ClozeExercise"/> in Breaches gequeitscht.
		/// </summary>
		/// <param name="oAuthorText">Autortext.</param>
		public void ParseAuthorText(FlowDocument oAuthorText)
		{
			Collection<Breach> oAlternativTexts;
			Collection<ParsingError> oParsingErrors;
			// Cloze parsing is reused to pull alternative texts and errors out of the author's
			// document.
			ClozeParsingServices.ParseFlowDocument(oAuthorText, out oAlternativTexts, out oParsingErrors);

			// The plain text of the whole document is stored, with all formatting dropped.
			this.DictationText = new TextRange(oAuthorText.ContentStart, oAuthorText.ContentEnd).Text;
			this.ParsingErrors = oParsingErrors;
			this.AlternativTexts = oAlternativTexts;
			// Raised last so listeners see text, errors and alternatives together.
			this.OnPropertyChanged("ParsingResultsChanged");
		}

		/// <summary>
		/// Funktion, um nach dem Hinzufügen, Einfügen oder Entfernen von Fragenpausen dafür zu sorgen,
		/// dass die Nummern stimmen.
		/// </summary>
		public void RenumberBreaks()
		{
			// Numbering starts at 1 and follows collection order, which AddDictationBreak keeps
			// sorted by time.
			int iCounter = 1;
			foreach (DictationBreak oDictationBreak in this.m_oDictationBreaks)
			{
				oDictationBreak.Number = iCounter;
				iCounter++;
			}
		}

		/// <summary>
		/// Funktion, um die Resourcen zu komprimieren.
		/// </summary>
		public override void CompressResources(ExerciseChain oExerciseChain)
		{
            foreach (ExerciseElement oExerciseElement in this.OverlayElements)
            {
                // Overlay elements are scaled relative to a 1280x1024 frame with uniform stretch,
                // keeping their aspect ratio.
                oExerciseElement.CompressResources(oExerciseChain, 1280, 1024, SizeKind.Relative, Stretch.Uniform);
            }

			// Hintergrundbild komprimieren
			// Das Bild darf maximal 1280x1024 sein.
			if (!(this.BackgroundUri == null) && File.Exists(this.BackgroundUri.LocalPath))
			{
				// The background is compressed with Stretch.Fill to at most 1280x1024; the ref
				// argument lets the call replace the background URI.
				Exercise.CompressImage(ref this.m_oBackgroundUri, this.m_strTempPath, System.Convert.ToDouble(1280), System.Convert.ToDouble(1024), Stretch.Fill);
			}
		}

		/// <summary>
		/// Bestimmt die korrekte <see cref="ExerciseType"/> Einstellung.
		/// </summary>
		/// <returns>Der korrekt auzuwertende <see cref="ExerciseType"/>.</returns>
		public override ExerciseType GetExerciseType()
		{
			return new ExerciseType(this.GetType().ToString(), new Version(1, 1, 0, 0));
		}

		/// <summary>
		/// Kopieren der benötigten Resourcen in die Zipstruktur (comprimierte Datei Editor)
		/// </summary>
		public override bool CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
		{
			// Die Ressourcen vom Base kopieren 
            // MUSS AM ANFANG STEHEN!!!
			bool bBaseResult = base.CopyResourcesToPackage(oExerciseChain, oPackage);

			// Tonressource kopieren 
			if (!(this.m_oSoundUri == null) && File.Exists(this.m_oSoundUri.LocalPath))
			{
				// The ref argument lets the copy replace the URI with the package location.
				Exercise.CopySingleResourceToPackage(oPackage, ref this.m_oSoundUri, this.m_strTempPath);
				// True means the base resources and the sound, if any, were copied; false means
				// something was missing.
				return bBaseResult;
			}
			else
			{
                if (this.m_oSoundUri != null)
                {
                    Exercise.log.Warn("Die Resource für das Tonobjekt des Diktates konnte nicht gefunden werden: " + this.m_oSoundUri.LocalPath);
                    // A missing file clears the sound and leaves a visible placeholder name, so
                    // the package is saved without it instead of failing.
                    this.m_strOriginalSoundFileName = "Fehlende Tondatei";
                    this.m_oSoundUri = null;
                    return false;
                }
                else
                {
                    return bBaseResult;
                }
			}
		}

		/// <summary>
		/// Kopieren der benötigten Resourcen in die Zipstruktur (comprimierte Datei Editor)
		/// </summary>
		public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage)
		{
			// Die z-dTemp Resourcen vom Base kopieren.
			base.CopyResourcesToTemp(oExerciseChain, oPackage);

			// Ton aus Package-temp-Ordner in eigenen temp-Ordner (Ressourcen) kopieren.
			this.m_oSoundUri = Exercise.CopySingleResourcesToTemp(oExerciseChain, oPackage, this.SoundFileName, this.m_oSoundUri, this.m_strTempPath);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// On finalization only the base cleanup runs; the breaks are managed objects and are
			// not touched.
			if (!disposing)
			{
				return;
			}

			foreach (DictationBreak oDictationBreak in this.m_oDictationBreaks)
			{
				// Breaks are disposed only if they implement IDisposable.
				IDisposable oDisposable = oDictationBreak as IDisposable;
				if (oDisposable != null)
				{
					oDisposable.Dispose();
				}
			}
		}

		/// <summary>
		/// Eigene Kopierfunktion.
		/// </summary>
		/// <returns>Kopie des Diktates.</returns>
		public override Exercise Copy()
		{
			// The copy uses the same temp folder, so both exercises point to the same resource
			// files.
			DictationExercise oCopy = new DictationExercise(this.TempPath);
			this.DoCopy(oCopy);
			return oCopy;
		}

		protected void DoCopy(DictationExercise oCopy)
		{
			base.DoCopy(oCopy);
			oCopy.m_bCheckPunctuation = this.m_bCheckPunctuation;
			// The sound URI and brushes are shared with the copy, not cloned, while breaks are
			// copied one by one.
			oCopy.m_oSoundUri = this.m_oSoundUri;
			oCopy.m_strOriginalSoundFileName = this.m_strOriginalSoundFileName;
			oCopy.m_strDictationText = this.m_strDictationText;
			oCopy.m_dTextSize = this.m_dTextSize;
			oCopy.m_iTextBold = this.m_iTextBold;
			oCopy.m_iTextItalic = this.m_iTextItalic;
			oCopy.m_oTextBrush = this.m_oTextBrush;
			oCopy.m_strTextFont = this.m_strTextFont;
			oCopy.m_dParagraphLineSpacing = this.m_dParagraphLineSpacing;
			oCopy.m_strControlTextFont = this.m_strControlTextFont;
			oCopy.m_dControlTextSize = this.m_dControlTextSize;
			oCopy.m_oControlTextBold = this.m_oControlTextBold;
			oCopy.m_oControlTextItalic = this.m_oControlTextItalic;
			oCopy.m_oControlTextUnderline = this.m_oControlTextUnderline;
			oCopy.m_oControlTextBrush = this.m_oControlTextBrush;
			foreach (DictationBreak oDictationBreak in this.m_oDictationBreaks)
			{
				// Adding to the copy's own collection fires its CollectionChanged handler, so the
				// copied breaks forward their changes. The breaks are not renumbered here; they
				// keep the numbers Copy gives them.
				oCopy.m_oDictationBreaks.Add(oDictationBreak.Copy());
			}
		}

		public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
		{
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
			if (bHideSolution)
			{
				// The field is written directly, so the equality check in DictationText is skipped
				// and the notification is always raised.
				this.m_strDictationText = string.Empty;
				this.OnPropertyChanged("DictationText");
			}
			if (bFontcolorBlack)
			{
				this.m_oTextBrush = Brushes.Black;
				this.OnPropertyChanged("TextBrush");
			}

			foreach (DictationBreak oDictationBreak in this.m_oDictationBreaks)
			{
				oDictationBreak.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack);
			}
		}

		/// <summary>
		/// Merged das aktuelle Exercise mit den Einstellung einer anderen Exercise.
		/// </summary>
		/// <param name="oMergeobject">Objekt, dessen Standardeinstellungen verwendet werden.</param>
		public override void Merge(Exercise oMergeobject)
		{
			// A non-dictation exercise becomes null here and DoMerge throws ArgumentNullException.
			this.DoMerge(oMergeobject as DictationExercise);
		}

		protected void DoMerge(DictationExercise oMergeobject)
		{
			if (oMergeobject == null)
			{
				throw new ArgumentNullException("oMergeobject");
			}

			base.DoMerge(oMergeobject);

			// CheckPunctuation
			if (oMergeobject.m_bCheckPunctuation != this.m_bCheckPunctuation)
			{
				this.CheckPunctuation = oMergeobject.m_bCheckPunctuation;
			}

			// SoundUri
			if (oMergeobject.m_oSoundUri != this.m_oSoundUri)
			{
				// The URI is compared by reference and set through SoundUri so
				// OriginalSoundFileName and the sound notifications follow the new value.
				this.SoundUri = oMergeobject.m_oSoundUri;
			}

			// OriginalSoundFileName
			if (!string.Equals(oMergeobject.m_strOriginalSoundFileName, this.m_strOriginalSoundFileName))
			{
				// Merged after SoundUri, because the SoundUri setter overwrites the original name
				// with one derived from the URI.
				this.OriginalSoundFileName = oMergeobject.m_strOriginalSoundFileName;
			}

			// DictationText
			if (!string.Equals(oMergeobject.m_strDictationText, this.m_strDictationText))
			{
				this.DictationText = oMergeobject.m_strDictationText;
			}

			// TextSize
			if (oMergeobject.m_dTextSize != this.m_dTextSize)
			{
				this.TextSize = oMergeobject.m_dTextSize;
			}

			// ParagraphLineSpacing
			if (oMergeobject.m_dParagraphLineSpacing != this.m_dParagraphLineSpacing)
			{
				this.ParagraphLineSpacing = oMergeobject.m_dParagraphLineSpacing;
			}

			// TextBold
			if (oMergeobject.m_iTextBold != this.m_iTextBold)
			{
				this.TextBold = oMergeobject.m_iTextBold;
			}

			// TextItalic
			if (oMergeobject.m_iTextItalic != this.m_iTextItalic)
			{
				this.TextItalic = oMergeobject.m_iTextItalic;
			}

			// Textfarbe
			if (object.ReferenceEquals(oMergeobject.m_oTextBrush, null))
			{
				if (!object.ReferenceEquals(this.m_oTextBrush, null))
				{
					this.TextBrush = null;
				}
			}
			else
			{
				if (object.ReferenceEquals(this.m_oTextBrush, null) ||
					!object.Equals(((SolidColorBrush)this.m_oTextBrush).Color, ((SolidColorBrush)oMergeobject.m_oTextBrush).Color))
				{
					// A new frozen brush is created rather than sharing the other exercise's
					// brush; the cast requires both brushes to be SolidColorBrush.
					this.TextBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oTextBrush).Color);
					this.TextBrush.Freeze();
				}
			}

			// TextFont
			if (!string.Equals(oMergeobject.m_strTextFont, this.m_strTextFont))
			{
				this.TextFont = oMergeobject.m_strTextFont;
			}

			// ControlTextFont
			if (!string.Equals(oMergeobject.m_strControlTextFont, this.m_strControlTextFont))
			{
				this.ControlTextFont = oMergeobject.m_strControlTextFont;
			}

			// ControlTextSize
			if (oMergeobject.m_dControlTextSize != this.m_dControlTextSize)
			{
				this.ControlTextSize = oMergeobject.m_dControlTextSize;
			}

			// ControlTextBold
			if (oMergeobject.m_oControlTextBold != this.m_oControlTextBold)
			{
				this.ControlTextBold = oMergeobject.m_oControlTextBold;
			}

			// ControlTextItalic
			if (oMergeobject.m_oControlTextItalic != this.m_oControlTextItalic)
			{
				this.ControlTextItalic = oMergeobject.m_oControlTextItalic;
			}

			// ControlTextUnderline
			if (oMergeobject.m_oControlTextUnderline != this.m_oControlTextUnderline)
			{
				this.ControlTextUnderline = oMergeobject.m_oControlTextUnderline;
			}

			// Textfarbe
			if (object.ReferenceEquals(oMergeobject.m_oControlTextBrush, null))
			{
				if (!object.ReferenceEquals(this.m_oControlTextBrush, null))
				{
					this.ControlTextBrush = null;
				}
			}
			else
			{
				if (object.ReferenceEquals(this.m_oControlTextBrush, null) ||
					!object.Equals(((SolidColorBrush)this.m_oControlTextBrush).Color, ((SolidColorBrush)oMergeobject.m_oControlTextBrush).Color))
				{
					this.ControlTextBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oControlTextBrush).Color);
					this.ControlTextBrush.Freeze();
				}
			}

			// DictationBreaks
			ObservableCollection<DictationBreak> oNewBreaks = new ObservableCollection<DictationBreak>();
			// Breaks are matched by serialized break time. Matches are merged into the existing
			// instance so its handlers survive, others are copied; breaks only in this exercise
			// are dropped.
			foreach (DictationBreak oDictationBreak in oMergeobject.m_oDictationBreaks)
			{
				bool fFound = false;
				foreach (DictationBreak oMyDictationBreak in this.m_oDictationBreaks)
				{
					if (oDictationBreak.BreakTimeForSerialization == oMyDictationBreak.BreakTimeForSerialization)
					{
						fFound = true;
						oMyDictationBreak.Merge(oDictationBreak);
						oNewBreaks.Add(oMyDictationBreak);
						break;
					}
				}
				if (!fFound)
				{
					DictationBreak oCopiedBreak = oDictationBreak.Copy();
					oCopiedBreak.PropertyChanged += DictationBreak_PropertyChanged;
					oNewBreaks.Add(oCopiedBreak);
				}
			}
			// Result order follows the merged-from exercise; the setter renumbers but does not
			// hook CollectionChanged, so the new collection is hooked here.
			this.m_oDictationBreaks.CollectionChanged -= DictationBreaks_CollectionChanged;
			oNewBreaks.CollectionChanged += new NotifyCollectionChangedEventHandler(DictationBreaks_CollectionChanged);
			this.DictationBreaks = oNewBreaks;
		}


		/// <summary>
		/// Ändert die Daten der Aufgabe, damit die AP-Standards erfüllt werden.
		/// </summary>
		/// <param name="oFontFamily">Font, der gesetzt wird.</param>
		/// <param name="strFontName">Name der Font, die gesetzt wird. Parameter ist notwendig, da das FamilyProperty null zurück liefern kann,
		/// wenn der Name falsch geschrieben wurde. Dann lässt sich anhand des Namens aber auch kein Rückschluss auf die Korrektheit des
		/// Namens ziehen.</param>
		/// <param name="oChanges">Die ApplyStandardFormatChanges Instanz zur Rückmeldung was geändert wurde.</param>
		/// <param name="oPage">Die gerade ausgewählte Seite.</param>
		public override void ApplyFont(FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);

			bool fChanged = false;

			// Each field that changes counts as its own change on the current page, so one call
			// can add 2 to a counter.
			if (!string.Equals(this.ControlTextFont, strFontName))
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
				this.ControlTextFont = strFontName;
				fChanged = true;
			}

			if (!string.Equals(this.TextFont, strFontName))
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
				fChanged = true;
			}

			if (fChanged)
			{
				// One combined "Font" notification follows the individual ones, however many
				// fields changed.
				this.OnPropertyChanged("Font");
			}
		}

		/// <summary>
		/// Ändert die Daten der Aufgabe, damit die AP-Standards erfüllt werden.
		/// </summary>
		/// <param name="dFontSize">Font-Größe, die gesetzt wird.</param>
		/// <param name="oChanges">Die ApplyStandardFormatChanges Instanz zur Rückmeldung was geändert wurde.</param>
		/// <param name="oPage">Die gerade ausgewählte Seite.</param>
		public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFontSize(dFontSize, oChanges, oPage);

			bool fChanged = false;

			// ComplexEquals is used instead of == so that nearly equal doubles do not count as a
			// change.
			if (!ValueComparerServices.ComplexEquals(this.ControlTextSize, dFontSize))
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
				this.ControlTextSize = dFontSize;
				fChanged = true;
			}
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
				fChanged = true;
			}

			if (fChanged)
			{
				this.OnPropertyChanged("Font");
			}
		}
		
		/// <summary>
		/// Ändert die Daten der Aufgabe, damit die AP-Standards erfüllt werden.
		/// </summary>
		/// <param name="dLineSpacing">Der zu setzende Zeilenabstand.</param>
		/// <param name="dLineSpacingMultiplicator">Der zum übergebenen Zeilenabstand gehörenden Multiplikator.</param>
		/// <param name="oChanges">Die ApplyStandardFormatChanges Instanz zur Rückmeldung was geändert wurde.</param>
		/// <param name="oPage">Die gerade ausgewählte Seite.</param>
		public override void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);

			bool fChanged = false;

			if (!ValueComparerServices.ComplexEquals(this.ParagraphLineSpacing, dLineSpacing))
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
				// dLineSpacingMultiplicator is passed only to the base; this exercise stores
				// dLineSpacing unchanged.
				this.ParagraphLineSpacing = dLineSpacing;
				fChanged = true;
			}

			if (fChanged)
			{
				this.OnPropertyChanged("Font");
			}
		}

		/// <summary>
		/// Ändert die Daten der Aufgabe, damit die AP-Standards erfüllt werden.
		/// </summary>
		/// <param name="oBrush">Die Schriftfarbe.</param>
		/// <param name="oChanges">Die ApplyStandardFormatChanges Instanz zur Rückmeldung was geändert wurde.</param>
		/// <param name="oPage">Die gerade ausgewählte Seite.</param>
		public override void ApplyFontColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFontColor(oBrush, oChanges, oPage);

			bool fChanged = false;
			
			if (!FormatServices.BrushesEquals(this.ControlTextBrush as SolidColorBrush, oBrush))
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
				// Each field gets its own clone so later changes to the given brush do not reach
				// this exercise.
				this.ControlTextBrush = oBrush.Clone();
				fChanged = true;
			}

			if (!FormatServices.BrushesEquals(this.TextBrush as SolidColorBrush, oBrush))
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
				this.TextBrush = oBrush.Clone();
				fChanged = true;
			}

			if (fChanged)
			{
				this.OnPropertyChanged("Font");
			}
		}

		/// <summary>
		/// Ändert die Daten der Aufgabe, damit die AP-Standards erfüllt werden.
		/// </summary>
		/// <param name="oBrush">Die Linienfarbe.</param>
		/// <param name="oChanges">Die ApplyStandardFormatChanges Instanz zur Rückmeldung was geändert wurde.</param>
		/// <param name="oPage">Die gerade ausgewählte Seite.</param>
		public override void ApplyLineColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyLineColor(oBrush, oChanges, oPage);
		}

		/// <summary>
		/// Ändert die Daten der Aufgabe, damit die AP-Standards erfüllt werden.
		/// </summary>
		/// <param name="oBrush">Die neue Scrollbalkenfarbe.</param>
		/// <param name="oChanges">Die ApplyStandardFormatChanges Instanz zur Rückmeldung was geändert wurde.</param>
		/// <param name="oPage">Die gerade ausgewählte Seite.</param>
		public override void ApplyScrollbarColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyScrollbarColor(oBrush, oChanges, oPage);
		}

		/// <summary>
		/// Ändert die Daten der Aufgabe, damit die AP-Standards erfüllt werden.
		/// </summary>
		/// <param name="oBrush">Die neue Farbe für Ziele von Ziel-Pool-Objekten.</param>
		/// <param name="oChanges">Die ApplyStandardFormatChanges Instanz zur Rückmeldung was geändert wurde.</param>
		/// <param name="oPage">Die gerade ausgewählte Seite.</param>
		public override void ApplyDropTargetElementColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
		}

		#endregion
	}
}
