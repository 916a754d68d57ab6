/*
 * Wraps an optional integer ID in a serializable holder. ToString renders that ID through
 * ObjectServices.GetParamsString.
 */
namespace LiftServicesDB.Profile
{
    using System;
    using System.Text;
    using LiftServicesDB.Util;
    
    [Serializable]
    public class UserExtensionProfile
    {
        #region Members

        /// <summary>
        /// May be null, which ToString passes on as it is.
        /// </summary>
        private Nullable<Int32> m_iID;
        #endregion

        #region Properties

        public Nullable<Int32> ID
        {
            set { this.m_iID = value; }
            get { return this.m_iID; }
        }

        #endregion

        #region Methods
        
        public override string ToString()
        {
            StringBuilder oSB = new StringBuilder();
            oSB.AppendLine(ObjectServices.GetParamsString("ID", this.m_iID));

            return oSB.ToString();

        }

        /// <summary>
        /// Uses object's reference-based hash, not the ID value.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        
        #endregion
    }
}
