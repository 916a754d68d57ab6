using System;
using System.Runtime.Serialization;

namespace LiftServicesDB.Statistic.Activation
{
	/// <summary>
	/// Aktivierungs-Summe für einen Zeitraum (i.d.R. einen Tag)
	/// </summary>
	[DataContract]
	public class ActivationsPerDay
	{
		/// <summary>
		/// Tag, für den die Aktivierung-Summe gemacht ist
		/// </summary>
		private DateTime m_dtDay;

		/// <summary>
		/// Anzahl Aktivierungen
		/// </summary>
		private int m_iActivations;

		/// <summary>
		/// Needed by the serializer; the fields keep their defaults until set.
		/// </summary>
		public ActivationsPerDay()
		{}

		/// <summary>
		/// Erstellt eine neue Instanz
		/// </summary>
		public ActivationsPerDay(DateTime dtDay, int iActivations)
		{
			// The day is stored exactly as passed, time part included; nothing trims it to
			// midnight.
			this.m_dtDay = dtDay;
			this.m_iActivations = iActivations;
		}

		/// <summary>
		/// Tag, für den die Aktivierung-Summe gemacht ist
		/// </summary>
		[DataMember]
		public DateTime Day
		{
			get { return m_dtDay; }
			set { m_dtDay = value; }
		}

		/// <summary>
		/// Anzahl Aktivierungen
		/// </summary>
		[DataMember]
		public int Activations
		{
			get { return m_iActivations; }
			set { m_iActivations = value; }
		}
	}
}
