using System;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;

namespace LiftServicesDB.IncludeProfiles
{
    /// <summary>
    /// Profile to determine what related objects of the BusinessYear should be loaded
    /// </summary>
    [Serializable()]
    public class BusinessYearIncludeProfile
    {
        /// <summary>
        /// All flags default to false, so a new profile loads no related data and adds no current
        /// year.
        /// </summary>
        public BusinessYearIncludeProfile()
        {
        }

        /// <summary>
        /// Gets or sets if there should be orderbills and packetbills in the student
        /// </summary>
        public bool IncludeOrderNumberPacketBills
        { get; set; }

        /// <summary>
        /// incliuds or not packets
        /// </summary>
        public bool IncludeLicencePackets
        { get; set; }

        /// <summary>
        /// include or not ordernumbers
        /// </summary>
        public bool IncludeOrderNumbers
        { get; set; }

        /// <summary>
        /// includes or not authorbills
        /// </summary>
        public bool IncludeAuthorBills
        { get; set; }

        /// <summary>
        /// includes or not exercises
        /// </summary>
        public bool IncludeExercises
        { get; set; }
        /// <summary>
        /// Appends the current year to the collection of results, if it does not exist in the database
        /// </summary>
        public bool AppendCurrentYearIfNotExists
        { get; set; }

        /// <summary>
        /// Controls loading of the licence packet type of order numbers.
        /// </summary>
        public bool IncludeOrderNumberLicencePacketType
        { get; set; }
    }
}
