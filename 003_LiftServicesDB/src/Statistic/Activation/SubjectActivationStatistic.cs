using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Statistic.Activation
{
	/// <summary>
	/// Container für Activation-Statistiken eines Fachs.
	/// </summary>
	[DataContract]
	public class SubjectActivationStatistic
	{
		/// <summary>
		/// Das Fach
		/// </summary>
		private Category m_oSubject;
		/// <summary>
		/// Liste aller Aktivierungen in der Hierarchie unterhalb des Faches
		/// </summary>
		private List<LicencePacketActivationStatistic> m_oLicencePacketActivations;

		/// <summary>
		/// Anzahl aller Produktcode-Aktivierungen
		/// </summary>
		private int m_iActivationsSum;

		/// <summary>
		/// Erstellt eine neue Einstanz
		/// </summary>
		public SubjectActivationStatistic() { }

		/// <summary>
		/// Erstellt eine neue Einstanz
		/// </summary>
		public SubjectActivationStatistic(Category oSubject) 
		{
			// The list is only created in this constructor; an instance made with the
			// parameterless one has a null list, and AddLicencePacket would then throw.
			this.Subject = oSubject;
			m_oLicencePacketActivations = new List<LicencePacketActivationStatistic>();
		}

		/// <summary>
		/// Das Fach
		/// </summary>
		[DataMember]
		public Category Subject
		{
			get { return m_oSubject; }
			set { m_oSubject = value; }
		}

		/// <summary>
		/// Liste aller Aktivierungen in der Hierarchie unterhalb des Faches
		/// </summary>
		[DataMember]
		public List<LicencePacketActivationStatistic> LicencePacketActivations
		{
			get { return m_oLicencePacketActivations; }
			set { m_oLicencePacketActivations = value; }
		}

		/// <summary>
		/// Anzahl aller Produktcode-Aktivierungen
		/// </summary>
		[DataMember]
		public int ActivationsSum
		{
			get { return m_iActivationsSum; }
			set { m_iActivationsSum = value; }
		}

		/// <summary>
		/// Fügt die Anzahl Aktivierung-pro-Tag hinzu
		/// </summary>
		/// <param name="oPacket">Das Internetpaket, zu dem die Angaben gehören</param>
		/// <param name="oProductActivations">Dictionary, Key ist der Tag, an dem Aktivierungen in der DB gezählt wurde, Value die Anzahl der Aktivierungen an diesem Tag.</param>
		public void AddLicencePacket(LicencePacket oPacket , Dictionary<DateTime, int> oProductActivations)
		{
			// The minimum starts at DateTime.MaxValue and the maximum at DateTime.MinValue, so the
			// first day sets both.
			List<ActivationsPerDay> aActivationsPerDay = new List<ActivationsPerDay>();
			DateTime dtMinDate = DateTime.MaxValue;
			DateTime dtMaxDate = DateTime.MinValue;
			int iActivationSum = 0;

			// With an empty dictionary the packet is still added, with a sum of 0 and the min and
			// max left at MaxValue and MinValue.
			foreach (KeyValuePair<DateTime, int> item in oProductActivations)
			{
				DateTime dtDay = item.Key;
				aActivationsPerDay.Add(new ActivationsPerDay(dtDay, item.Value));

				// Example: days with 3 and 5 activations give a sum of 8; there is no overflow
				// check on the int.
				iActivationSum += item.Value;

				if (dtDay > dtMaxDate)
					dtMaxDate = dtDay;
				if (dtDay < dtMinDate)
					dtMinDate = dtDay;
			}

			// The running total across all packets; calling this twice for the same packet counts
			// its activations twice.
			m_iActivationsSum += iActivationSum;
		
			// The days keep the dictionary's enumeration order, which is not sorted by date.
			this.m_oLicencePacketActivations.Add(new LicencePacketActivationStatistic(oPacket, dtMinDate, dtMaxDate, aActivationsPerDay, iActivationSum));
		}
	}
}
