namespace LiftServicesDB.Profile
{
    using System;
    using System.Text;
    using LiftServicesDB.EntityDataModel;
    using LiftServicesDB.Util;

    /// <summary>
    /// Pairs a home area with a licence packet. Both are entity objects and may be null.
    /// </summary>
    [Serializable]
    public class HomeAreaProfile
    {        
        #region Properties

        /// <summary>
        /// Gets or sets the home area.
        /// </summary>
        /// <value>The home area.</value>
        public HomeArea HomeArea
        {
            set { this.m_oHomeArea = value; }
            get { return this.m_oHomeArea; }
        }

        /// <summary>
        /// Gets or sets the licence packet.
        /// </summary>
        /// <value>The licence packet.</value>
        public LicencePacket LicencePacket
        {
            set { this.m_oLicencePacket = value; }
            get { return this.m_oLicencePacket; }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder oSB = new StringBuilder();
            // The text for each entity comes from ObjectServices.GetParamsString, written one line
            // per entity.
            oSB.AppendLine(ObjectServices.GetParamsString("HomeArea", this.HomeArea));
            oSB.AppendLine(ObjectServices.GetParamsString("LicencePacket", this.LicencePacket));

            return oSB.ToString();

        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Keeps reference-based hashing, so equal contents do not give equal hash codes.
            return base.GetHashCode();
        }

        #endregion

        #region Fields

        HomeArea m_oHomeArea;
        LicencePacket m_oLicencePacket;

        #endregion
    }
}
