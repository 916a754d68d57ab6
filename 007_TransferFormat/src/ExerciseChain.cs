using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO.Packaging;
using System.Globalization;
using System.Collections.Specialized;

using TransferFormat.ContentType.Matrix;

namespace TransferFormat
{
	/// <summary>
	/// Serialized through XmlSerializer. TempPath and the path constants are static, so they are
	/// shared by every chain in the process.
	/// </summary>
	[Serializable]
	public class ExerciseChain : INotifyPropertyChanged, IDisposable
	{
		#region member variables
		private ExerciseHeader m_oExerciseHeader;
		private ObservableCollection<ExerciseChainLink> m_oExercises;
		private VersionInformation m_oVersionInformation;
		public static string TempPath;

		public static readonly string DocumentPath = "ExerciseChain";
		public static readonly string VersionPath = "VersionInformation";
		public static readonly string SummaryPath = "SummaryInformation";
		public static readonly string ResourcePath = @"Resources\";

        public delegate void CopyResourcesToTempDelegate(Package oPackage);
        public delegate bool CopyResourcesToPackageDelegate(Package oPackage);
		#endregion

		#region contructors and initializers
		/// <summary>
		/// Parameterless constructor for XmlSerializer. Header and exercise list stay null until
		/// the deserializer assigns the properties, which also attaches the event handlers.
		/// </summary>
		public ExerciseChain()
		{ }

		/// <summary>
		/// The list is assigned through the property so its CollectionChanged handler is attached
		/// before the first exercise goes in.
		/// </summary>
		public ExerciseChain(ExerciseChainLink oFirstExercise)
		{
			ExerciseHeader = new ExerciseHeader();
			Exercises = new ObservableCollection<ExerciseChainLink>();
			AddExercise(oFirstExercise);
		}
		#endregion

		#region public methods
		/// <summary>
		/// Version of the chain format is fixed at 1.2.0.0. Inner types follow the order of
		/// m_oExercises, so reordering exercises produces a different VersionInformation.
		/// </summary>
		public VersionInformation CreateVersionInformation()
		{
			VersionInformation oVersionInformation = new VersionInformation();
			oVersionInformation.ExerciseType = new ExerciseType("ExerciseChain", new Version(1, 2, 0, 0));
			oVersionInformation.InnerExerciseTypes = new List<ExerciseType>();
			foreach (ExerciseChainLink oExerciseChainLink in m_oExercises)
			{
				oVersionInformation.InnerExerciseTypes.Add(oExerciseChainLink.GetExerciseType());
			}

			return oVersionInformation;
		}

		protected void OnPropertyChanged(String strObjectName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
			}
		}

		/// <summary>
		/// Liefert die Übung am übergebenen Index oder null falls der Index außerhalb der Kollektion liegt bzw. falsch ist.
		/// </summary>
		/// <param name="iIndex">Index der Übung</param>
		/// <returns>Übung am Index iIndex oder null falls der Index ungültig ist</returns>
		/// <seealso cref="GetExerciseIndex"/>
		/// <seealso cref="GetExerciseBefore"/>
		/// <seealso cref="GetExerciseBehind"/>
		public ExerciseChainLink GetExerciseFromIndex(int iIndex)
		{
			// Accepts only 0 to Count-1; anything else, including negative values from a failed
			// IndexOf, returns null instead of throwing.
			if (m_oExercises.Count > iIndex && iIndex >= 0)
			{
				return m_oExercises[iIndex];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Liefert den Index der Übung oder -1 falls die Übung nicht existiert.
		/// </summary>
		/// <param name="oExercise">Übung</param>
		/// <returns>Index der Übung oder -1 falls die Übung nicht existiert.</returns>
		/// <seealso cref="GetExerciseFromIndex"/>
		/// <seealso cref="GetExerciseBefore"/>
		/// <seealso cref="GetExerciseBehind"/>
		public int GetExerciseIndex(ExerciseChainLink oExercise)
		{
			return m_oExercises.IndexOf(oExercise);
		}

        /// <summary>
        /// Liefert die Übung, die unmittelbar vor
        /// der übergebenen Übung liegt,
        /// oder <c>null</c>, falls die Übung nicht existiert
        /// oder falls die Übung die erste Übung in der Collection ist.
        /// </summary>
        /// <param name="oExercise">Übung</param>
        /// <returns>Übung, die direkt vor der angegebenen Übung liegt.</returns>
        /// <seealso cref="GetExerciseFromIndex"/>
        /// <seealso cref="GetExerciseIndex"/>
        /// <seealso cref="GetExerciseBehind"/>
        public ExerciseChainLink GetExerciseBefore(ExerciseChainLink oExercise)
		{
			int iIndex = m_oExercises.IndexOf(oExercise);
			// An exercise not in the list gives IndexOf -1, so index -2 is looked up and null
			// comes back.
			return GetExerciseFromIndex(iIndex - 1);
		}

        /// <summary>
        /// Liefert die Übung, die unmittelbar hinter
        /// der übergebenen Übung liegt,
        /// oder <c>null</c>, falls die Übung nicht existiert
        /// oder falls die Übung die letzte Übung in der Collection ist.
        /// </summary>
        /// <param name="oExercise">Übung</param>
        /// <returns>Übung, die direkt hinter der angegebenen Übung liegt.</returns>
        /// <seealso cref="GetExerciseFromIndex"/>
        /// <seealso cref="GetExerciseIndex"/>
        /// <seealso cref="GetExerciseBefore"/>
        public ExerciseChainLink GetExerciseBehind(ExerciseChainLink oExercise)
		{
			int iIndex = m_oExercises.IndexOf(oExercise);
			// An exercise not in the list gives IndexOf -1, and null comes back.
			return (iIndex < 0) ? null : GetExerciseFromIndex(iIndex + 1);
		}

		/// <summary>
		/// Liefert die erste Übung in der Collection
		/// oder <c>null</c>, falls die Collection leer ist.
		/// </summary>
		/// <returns>die erste Übung in der Collection 
		/// oder <c>null</c>, falls die Collection leer ist.</returns>
		public ExerciseChainLink GetFirstExercise()
		{
			return GetExerciseFromIndex(0);
		}

        /// <summary>
        /// Liefert die letzte Übung in der Collection
        /// oder <c>null</c>, falls die Collection leer ist.
        /// </summary>
        /// <returns>die letzte Übung in der Collection 
        /// oder <c>null</c>, falls die Collection leer ist.</returns>
        public ExerciseChainLink GetLastExercise()
		{
			// On an empty list this is -1, which GetExerciseFromIndex turns into null.
			int iIndex = m_oExercises.Count - 1;
			return GetExerciseFromIndex(iIndex);
		}

		/// <summary>
		/// Fügt die übergebene Übung in die Kollektion mit den bestehenden Übungen an der angegebenen Stelle ein.
		/// </summary>
		/// <param name="oExercise">Übung</param>
		/// <param name="iIndex">Index, an dem die Übung eingefügt werden soll.</param>
		/// <returns>iIndex, falls ein gültiger Index übergeben wurde oder der higihse Index des Übungen falls der Index höher als die bereits vorhandenen Übungen ist.</returns>
		/// <seealso cref="AddExercise"/>
		/// <seealso cref="RemoveExercise"/>
		/// <exception cref="ArgumentException">falls null als Übung oder ein negativer Index übergeben wurde.</exception>
		public int InsertExercise(ExerciseChainLink oExercise, int iIndex)
		{
			if (oExercise == null)
			{
				throw new ArgumentNullException("Die angegebene Übung ist null.");
			}

			if (iIndex < 0)
			{
				throw new ArgumentException("Der angegebene Index ist zu klein");
			}

			// The name is made unique before insertion, so the exercise itself is not yet among
			// the names it is compared with.
			oExercise.ChainLinkName = GetUniqueExerciseName(oExercise.ChainLinkName ?? string.Empty);

			// Any index at or beyond Count appends; the returned value is the real position. For
			// example, index 10 with 3 exercises returns 3.
			if (iIndex >= m_oExercises.Count)
			{
				m_oExercises.Add(oExercise);
				return m_oExercises.Count - 1;
			}
			else
			{
				m_oExercises.Insert(iIndex, oExercise);
				return iIndex;
			}
		}

		/// <summary>
		/// Fügt die übergebene Übung am Ende der Kollektion mit den bestehenden Übungen ein.
		/// </summary>
		/// <param name="oExercise">Übung</param>
		/// <returns>Index der eingefügten Übung in der Kollektion</returns>
		/// <seealso cref="InsertExercise"/>
		/// <seealso cref="RemoveExercise"/>
		/// <exception cref="ArgumentNullException">falls null als Übung übergeben wurde.</exception>
		public int AddExercise(ExerciseChainLink oExercise)
		{
			if (oExercise == null)
			{
				throw new ArgumentNullException("Die angegebene Übung ist null.");
			}

			// A new exercise takes over the temp folder of the first exercise, so all parts of the
			// chain read and write resources in one place. The first exercise added keeps its own
			// folder.
			if (m_oExercises.Count > 0)
			{
				string tempPath = m_oExercises[0].Exercise.TempPath;
				oExercise.Exercise.TempPath = tempPath;
				if (!ReferenceEquals(oExercise.IntroductionPage, null)) { oExercise.IntroductionPage.TempPath = tempPath; }
                if (!ReferenceEquals(oExercise.FeedbackPage, null)) { oExercise.FeedbackPage.TempPath = tempPath; }
			}

			// Only the first matching type check applies. An exercise of none of these types gets
			// an empty default name.
			string strDefaultName = string.Empty;
			if (oExercise.Exercise is Freehand.GeometryExercise)
			{
				strDefaultName = "Geometrie";
			}
			else if (oExercise.Exercise is Freehand.FreehandExercise)
			{
				strDefaultName = "Freihand";
			}
			else if (oExercise.Exercise is Matrix.MatrixExercise)
			{
				strDefaultName = "Matrix";
			}
            else if (oExercise.Exercise is Crossword.CrosswordExercise)
			{
				strDefaultName = "Kreuzworträtsel";
			}
			else if (oExercise.Exercise is Cloze.ClozeExercise)
			{
				strDefaultName = "Lückentext";
			}
			else if (oExercise.Exercise is Dictation.DictationExercise)
			{
				strDefaultName = "Diktat";
            }

            if (string.IsNullOrEmpty(oExercise.ChainLinkName))
			{
				oExercise.ChainLinkName = GetUniqueExerciseName(strDefaultName);
			}
			else
			{
				// Zur Sicherheit den Namen nochmal auf die Eindeutigkeit prüfen.
				oExercise.ChainLinkName = GetUniqueExerciseName(oExercise.ChainLinkName);
			}
			// Added only after naming, so the uniqueness check never sees the exercise's own name.
			m_oExercises.Add(oExercise);
			return m_oExercises.Count - 1;
		}

		/// <summary>
		/// Sorgt dafür, die in allen Teilübungen temppath identisch ist
		/// </summary>
		public void UnifyTempPath()
		{
			// Empty chain: nothing to align. Introduction and feedback pages may be null here and
			// are skipped.
			if (m_oExercises.Count > 0)
			{
				string tempPath = m_oExercises[0].Exercise.TempPath;
				foreach (ExerciseChainLink exerciseLink in m_oExercises)
				{
					exerciseLink.Exercise.TempPath = tempPath;
					if (!ReferenceEquals(exerciseLink.IntroductionPage, null)) { exerciseLink.IntroductionPage.TempPath = tempPath; }
                    if (!ReferenceEquals(exerciseLink.FeedbackPage, null)) { exerciseLink.FeedbackPage.TempPath = tempPath; }
				}
			}
		}

		/// <summary>
		/// Counts case-insensitive matches of the trimmed name and appends " (n)" until the name is
		/// free. With "Matrix" present once, the count is 1 and the result is "Matrix (2)". If
		/// "Matrix (2)" is also taken, the loop moves on to "Matrix (3)".
		/// </summary>
		private string GetUniqueExerciseName(string strDefaultName)
		{
			strDefaultName = strDefaultName.Trim();
			int iIndex = 0;
			foreach (ExerciseChainLink ecl in Exercises)
			{
				if (ecl.ChainLinkName != null && ecl.ChainLinkName.Equals(strDefaultName, StringComparison.CurrentCultureIgnoreCase))
				{
					iIndex++;
				}
			}

			string strName = strDefaultName;
			if (iIndex > 0)
			{
				string strText = string.Empty;
				do
				{
					// A name already ending in the candidate suffix, such as "Matrix(2)", is
					// stripped to its base first. The count then moves on so the same number is
					// not produced again.
					strText = "(" + (iIndex + 1) + ")";
					if (strDefaultName.EndsWith(strText))
					{
						strDefaultName = strDefaultName.Remove(strDefaultName.Length - strText.Length);
						strDefaultName = strDefaultName.Trim();
						iIndex++;
					}
					strName = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", strDefaultName, (iIndex+1));
					// Increments every pass, so each repeat of the loop tries the next number.
					iIndex++;
				} while (ExistsExerciseName(strName));
			}
			return strName;
		}

		private bool ExistsExerciseName (string strName)
		{
			foreach (ExerciseChainLink ecl in Exercises)
			{
				if (ecl.ChainLinkName != null && ecl.ChainLinkName.Equals(strName, StringComparison.CurrentCultureIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Entfernt die angegebene Übung aus der Kollektion der Übungen.
		/// </summary>
		/// <param name="oExercise">Übung</param>
		/// <returns>true falls die Übung entfernt wurde andernfalls false.</returns>
		/// <seealso cref="AddExercise"/>
		/// <seealso cref="InsertExercise"/>
		/// <exception cref="ArgumentNullException">falls null als Übung übergeben wurde.</exception>
		public bool RemoveExercise(ExerciseChainLink oExercise)
		{
			if (oExercise == null)
			{
				throw new ArgumentNullException("Die angegebene Übung ist null.");
			}
			return m_oExercises.Remove(oExercise);
		}

		/// <summary>
		/// Verschiebt die übergebene Übung auf einen neuen Index.
		/// </summary>
		/// <param name="oExercise">Übung</param>
		/// <param name="iNewIndex">Neuer Index, an den die angegebene Übung verschoben werden soll.</param>
		/// <returns>Gibt <c>true</c> zurück, falls die Übung verschoben wurde oder <c>false</c>, falls die Übung nicht in der Collection vorhanden ist oder auf der selben Position verschoben werden soll.</returns>
		public bool MoveExercise(ExerciseChainLink oExercise, int iNewIndex)
		{
			// Contains before IndexOf keeps an unknown exercise from reaching Move with index -1.
			// ObservableCollection.Move still throws if iNewIndex is outside the list.
			if (m_oExercises.Contains(oExercise))
			{
				int iOldIndex = m_oExercises.IndexOf(oExercise);
				if (iOldIndex != iNewIndex)
				{
					m_oExercises.Move(iOldIndex, iNewIndex);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Prüft, ob eine bestimmte Übung in der Kollektion enthalten ist.
		/// </summary>
		/// <param name="oExercise">Übung.</param>
		/// <returns>Gibt <c>true</c> zurück, falls die Kollektion die Übung enthält, ansonsten <c>false</c>.</returns>
		public bool ContainsExercise(ExerciseChainLink oExercise)
		{
			return m_oExercises.Contains(oExercise);
		}

		/// <summary>
		/// Kopiert Resourcen dieser Übung in das Temp-Verzeichnis 
		/// </summary>
		/// <param name="oPackage">In Resourcendatei-Ordner dieser Datei wird geschrieben</param>
		public void CopyResourcesToTemp(Package oPackage)
		{
			foreach (ExerciseChainLink obj in m_oExercises)
			{
				obj.CopyResourcesToTemp(this, oPackage);
			}
		}

		/// <summary>
		/// Kopiert Resourcen dieser Übung zu dem Dateipaket
		/// </summary>
		/// <param name="oPackage">Die Datei, zu der Resourcen geschrieben werden sollen</param>
		/// <returns>false falls nicht alle Resourcen hinzugefügt werden konnten</returns>
		public bool CopyResourcesToPackage(Package oPackage)
		{
			// Every exercise is attempted even after a failure; the result is false if any one of
			// them failed.
			bool blnSuccess = true;
			foreach (ExerciseChainLink obj in m_oExercises)
			{
				if (!obj.CopyResourcesToPackage(this, oPackage))
				{
					blnSuccess = false;
				}
			}
			return blnSuccess;
		}

		/// <summary>
		/// komprimiert die Audio-Resourcen von Audio-Elementen
		/// </summary>
		public void CompressResources()
		{
			foreach (ExerciseChainLink exo in m_oExercises)
			{
			    exo.CompressResources(this);
			}
		}


		/// <summary>
		/// Überprüft die Versionsinformationen der Datei
		/// </summary>
		/// <param name="loadedVersionInformation"></param>
		/// <returns></returns>
		public bool CheckVersion(VersionInformation loadedVersionInformation)
		{
		    // The result depends on VersionInformation.Equals, which compares against the chain's
		    // current exercise types and order.
		    VersionInformation oVersionInformation = CreateVersionInformation();
		    return loadedVersionInformation.Equals(oVersionInformation);
		}

		#endregion

		#region event listener

		private void m_oExerciseHeader_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The header's property name is prefixed so listeners can tell header changes apart
			// from chain changes.
			OnPropertyChanged("ExerciseHeader." + e.PropertyName);
		}

		private void m_oExercises_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Version information is rebuilt on every add, remove, move or replace so it always
			// matches the current list.
			VersionInformation = CreateVersionInformation();

			// Handlers are detached from removed links and attached to new ones. Links stay
			// subscribed exactly as long as they are in the list.
			if (e.OldItems != null)
			{
				foreach (ExerciseChainLink oExerciseChainLink in e.OldItems)
				{
					oExerciseChainLink.PropertyChanged -= oExerciseChainLink_PropertyChanged;
				}
			}
			if (e.NewItems != null)
			{
				foreach (ExerciseChainLink oExerciseChainLink in e.NewItems)
				{
					oExerciseChainLink.PropertyChanged += oExerciseChainLink_PropertyChanged;
				}
			}
			OnPropertyChanged("Exercises");
		}
		#endregion

		#region properties
		[XmlElement(Order = 1)]
		public ExerciseHeader ExerciseHeader
		{
			get { return m_oExerciseHeader; }
			set
			{
				// The old header is unhooked before being replaced so it no longer forwards
				// changes to this chain. A null value throws when the handler is attached.
				if (m_oExerciseHeader != null)
				{
					m_oExerciseHeader.PropertyChanged -= m_oExerciseHeader_PropertyChanged;
				}
				m_oExerciseHeader = value;
				m_oExerciseHeader.PropertyChanged += m_oExerciseHeader_PropertyChanged;
				OnPropertyChanged("ExerciseHeader");
			}
		}

		[XmlArray(Order = 2)]
		public ObservableCollection<ExerciseChainLink> Exercises
		{
			get { return m_oExercises; }
			set
			{
				// alte Events abhängen
				if (m_oExercises != null)
				{
					// Detaching from the old list first keeps it from updating version information
					// or raising events for this chain after replacement.
					m_oExercises.CollectionChanged -= m_oExercises_CollectionChanged;
				}
				if (m_oExercises != null)
				{
					foreach (ExerciseChainLink oExerciseChainLink in m_oExercises)
					{
						oExerciseChainLink.PropertyChanged -= oExerciseChainLink_PropertyChanged;
					}
				}
				// Übungen setzen und listener registrieren
				m_oExercises = value;
				OnPropertyChanged("Exercises");
				if (m_oExercises != null)
				{
					foreach (ExerciseChainLink oExerciseChainLink in m_oExercises)
					{
						oExerciseChainLink.PropertyChanged += oExerciseChainLink_PropertyChanged;
					}
				}
				// Attached last, so setting the property itself does not rebuild
				// VersionInformation; that happens only on later collection changes.
				m_oExercises.CollectionChanged += m_oExercises_CollectionChanged;

			}
		}

		void oExerciseChainLink_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only name changes of links are forwarded; other link properties do not raise events
			// on the chain.
			if (e.PropertyName.Equals("ChainLinkName"))
			{
				OnPropertyChanged("ChainLinkName");
			}
		}

		[XmlIgnore]
		public string SeriesCode
		{
			get { return m_oExerciseHeader.SeriesCode; }
			set { m_oExerciseHeader.SeriesCode = value; }
		}

		[XmlIgnore]
		public int Area
		{
			get { return m_oExerciseHeader.Area; }
			set { m_oExerciseHeader.Area = value; }
		}

		[XmlIgnore]
		public int Lessonnumber
		{
			get { return m_oExerciseHeader.LessonNumber; }
			set { m_oExerciseHeader.LessonNumber = value; }
		}

		[XmlIgnore]
		public string ExerciseName
		{
			get { return m_oExerciseHeader.ExerciseName; }
			set { m_oExerciseHeader.ExerciseName = value; }
		}

		[XmlIgnore]
		public VersionInformation VersionInformation
		{
			get { return m_oVersionInformation; }
			set {m_oVersionInformation = value; }
		}

		/// <summary>
		/// True if any geometry exercise is externally evaluated, or any geometry, freehand or
		/// matrix exercise contains a FreeTextInput. The nested breaks stop at the first hit.
		/// </summary>
		[XmlIgnore]
		public bool IsTutorEvaluation
		{
			get
			{
				bool blnResult = false;
				foreach (ExerciseChainLink oExerciseChainLink in Exercises)
				{
					Exercise oExercise = oExerciseChainLink.Exercise;
					Freehand.GeometryExercise oGExercise = oExercise as Freehand.GeometryExercise;
                    Freehand.FreehandExercise oFExercise = oExercise as Freehand.FreehandExercise;
                    Matrix.MatrixExercise oMExercise = oExercise as Matrix.MatrixExercise;

                    if (!ReferenceEquals(oGExercise, null))
                    {
                        if (oGExercise.IsExternalEvaluated)
                        {
                            blnResult = true; break;
                        }
                        else
                        {
                            foreach (ContentType.ExerciseElement ee in oGExercise.ExerciseElements)
                            {
                                if (ee is ContentType.FreeTextInput)
                                {
                                    blnResult = true; break;
                                }
                            }
                        }
                    }
                    else if (!ReferenceEquals(oFExercise, null))
                    {
                        foreach (ContentType.ExerciseElement ee in oFExercise.ExerciseElements)
                        {
                            if (ee is ContentType.FreeTextInput)
                            {
                                blnResult = true;
                                break;
                            }
                        }
                    }
                    else if (!ReferenceEquals(oMExercise, null))
                    {
                        foreach (MatrixCellElement mce in oMExercise.Matrix.Cells)
                        {
                            foreach (ContentType.ExerciseElement ee in mce.CellElements)
                            {
                                if (ee is ContentType.FreeTextInput)
                                {
                                    blnResult = true;
                                    break;
                                }
                            }
                            if (blnResult) { break; }
                        }
                    }

					if (blnResult) { break; }
				}
				return blnResult;
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Unhooks all handlers and disposes every link. Afterwards Exercises is null and the chain
		/// cannot be used again.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_oExerciseHeader != null)
				{
					m_oExerciseHeader.PropertyChanged -= m_oExerciseHeader_PropertyChanged;
				}
				if (m_oExercises != null)
				{
					m_oExercises.CollectionChanged -= m_oExercises_CollectionChanged;
					foreach (ExerciseChainLink oExerciseChainLink in m_oExercises)
					{
						oExerciseChainLink.PropertyChanged -= oExerciseChainLink_PropertyChanged;
						oExerciseChainLink.Dispose();
					}
					m_oExercises.Clear();
					m_oExercises = null;
				}

			}
		}

		#endregion

		#region INotifyPropertyChanged Member

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Copy

		/// <summary>
		/// Links are added to the field directly, so no handlers are attached on the copy. Names
		/// are not re-checked for uniqueness, and VersionInformation stays unset.
		/// </summary>
		public ExerciseChain Copy()
		{
			ExerciseChain oCopy = CopyWithoutExercises();

			foreach (ExerciseChainLink oLink in m_oExercises)
			{
				oCopy.m_oExercises.Add(oLink.Copy());
			}

			return oCopy;
		}

		/// <summary>
		/// Fields are set directly rather than through the properties, so the copy has no event
		/// subscriptions to the header or the list.
		/// </summary>
		public ExerciseChain CopyWithoutExercises()
		{
			return new ExerciseChain()
			{
				m_oExerciseHeader = this.m_oExerciseHeader.Copy(),
				m_oExercises = new ObservableCollection<ExerciseChainLink>()
			};
		}

		#endregion

		#region Summary information
		public SummaryInformation CreateSummaryInformation()
		{
			SummaryInformation oInformation = new SummaryInformation();
			oInformation.ExerciseName = m_oExerciseHeader.ExerciseName;
			oInformation.Description = m_oExerciseHeader.Description;
			oInformation.IsTutorEvaluated = IsTutorEvaluation;
			oInformation.NumberOfExercises = Exercises.Count;
			// The preview and thumbnail arrays are parallel to Exercises: entry i belongs to
			// exercise i.
			string[] strPreview = new string[Exercises.Count];
			string[] strThumbnail = new string[Exercises.Count];
			int iIndex = 0;
			foreach (ExerciseChainLink oLink in Exercises)
			{
				strPreview[iIndex] = oLink.Exercise.ExercisePreviewFileName;
				strThumbnail[iIndex] = oLink.Exercise.ExercisePreviewThumbnailFileName;
				iIndex++;
			}
			oInformation.PreviewPictures = strPreview;
			oInformation.ThumbnailPictures = strThumbnail;
			oInformation.CLSId = m_oExerciseHeader.CLSId;
			return oInformation;
		}
		#endregion
		/// <summary>
		/// Requires Exercises to be set; it is meant to be called after XML deserialization has
		/// filled the list.
		/// </summary>
		public void OnAfterDeserialize()
		{
			foreach (ExerciseChainLink obj in m_oExercises)
			{
				obj.OnAfterDeserialize();
			}
		}
	}
}
