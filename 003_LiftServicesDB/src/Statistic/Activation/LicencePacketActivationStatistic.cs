/*
 * Carries activation figures for one licence packet as a data contract: a first and last DateTime,
 * per-day entries and a total. The constructor and setters store values exactly as given, and
 * nothing checks that First precedes Last or that ActivationsSum matches the per-day list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LiftServicesDB.Statistic.Activation
{
    [DataContract]
    public class LicencePacketActivationStatistic
    {
        private LiftServicesDB.EntityDataModel.LicencePacket m_oPacket;

        private List<ActivationsPerDay> m_oActivationsPerDays;

        private DateTime    m_dtFirst;

        private DateTime    m_dtLast;

        private Int32 m_iActivationsSum;

        /// <summary>
        /// The parameterless form leaves the packet and the list null, both dates at
        /// DateTime.MinValue and the sum at zero.
        /// </summary>
        public LicencePacketActivationStatistic ()
	    {
	    }

        public LicencePacketActivationStatistic(LiftServicesDB.EntityDataModel.LicencePacket oPacket, 
            DateTime dtFirst, DateTime dtLast, 
            List<ActivationsPerDay> oActivationsPerDays, Int32 iActivationsSum)
        {
            m_oPacket = oPacket;
            // The caller's list is stored directly, so later changes to that list show through
            // ActivationsPerDays.
            this.ActivationsPerDays = oActivationsPerDays;
            m_dtFirst = dtFirst;
            m_dtLast = dtLast;
            m_iActivationsSum = iActivationsSum;
        }

        [DataMember()]
        public LiftServicesDB.EntityDataModel.LicencePacket Packet
        {
            get { return m_oPacket; }
            set { m_oPacket = value; }
        }

        [DataMember]
        public List<ActivationsPerDay> ActivationsPerDays
        {
            get { return m_oActivationsPerDays; }
            set { m_oActivationsPerDays = value; }
        }

        [DataMember]
        public DateTime First
        {
            get { return m_dtFirst; }
            set { m_dtFirst = value; }
        }
        
        [DataMember]
        public DateTime Last
        {
            get { return m_dtLast; }
            set { m_dtLast = value; }
        }

        [DataMember]
        public Int32 ActivationsSum
        {
            get { return m_iActivationsSum; }
            set { m_iActivationsSum = value; }
        }

    }
}
