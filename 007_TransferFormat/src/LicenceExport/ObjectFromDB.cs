using System;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	/// <summary>
	/// Klasse zum Abbilden des Gemeinsamkeiten von Klassen, deren Objekte in der Datenbank gepflegt werden. Hier kommt der
	/// PRIMÄRSCHLÜSSEL (ID) vor.
	/// Vererbt sich weiter an die SeriesElement, MainSeriesElement, SeriesExercise
	/// </summary>
	[XmlInclude(typeof(SeriesHomeArea))]
	[XmlInclude(typeof(SeriesElement))]
	[XmlInclude(typeof(SeriesExercise))]
	[Serializable()]
	public abstract class ObjectFromDB : PropertyChangedObject
	{
		private int m_iID;
		/// <summary>
		/// Konstruktor für Deserialisierung
		/// </summary>
		protected ObjectFromDB() { }
		/// <summary>
		/// Konstruktor für Instanziierung
		/// </summary>
		/// <param name="iID">Der Primärschlüssel aus der DB</param>
		protected ObjectFromDB(int iID) : this() { m_iID = iID; }

		/// <summary>
		/// ID des abgebildeten Datensatzes der Tabelle
		/// </summary>
		[XmlElement(Order = 1)]
		public int ID
		{
			get { return m_iID; }
			// The event is raised on every set, even when the value is unchanged.
			set { m_iID = value; OnPropertyChanged("ID"); }
		} // ID
	} // ObjectFromDB
} // TransferFormat.LicenceExport
