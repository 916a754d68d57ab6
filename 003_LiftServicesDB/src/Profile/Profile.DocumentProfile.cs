/*
 * Groups four settings as plain mutable data: a category, whether to recurse into it, a licence
 * packet and a store URI string. ToString writes one line per value through
 * ObjectServices.GetParamsString, in declaration order. GetHashCode only delegates to the base, so
 * two profiles with equal values still hash by object identity.
 */
using System;
using System.Text;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Profile
{
    [Serializable()]
    public class DocumentProfile
    {
        private Category m_oCategory;
        private LicencePacket m_oLicencePacket;
        private bool m_bRecurseCategory;
        private string m_strStoreUri;

        public Category Category
        {
            get { return m_oCategory; }
            set { m_oCategory = value; }
        }

        public bool RecurseCategory
        {
            get { return m_bRecurseCategory; }
            set { m_bRecurseCategory = value; }
        }

        public LicencePacket LicencePacket
        {
            get { return m_oLicencePacket; }
            set { m_oLicencePacket = value; }
        }

        public string StoreUri
        {
            get { return m_strStoreUri; }
            set { m_strStoreUri = value; }
        }

        #region toString, hc
        /// <summary>
        /// Null members are passed to GetParamsString unchanged, and that helper decides how they
        /// are printed.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Util.ObjectServices.GetParamsString("Category", this.Category));
            sb.AppendLine(Util.ObjectServices.GetParamsString("RecurseCategory", this.RecurseCategory));
            sb.AppendLine(Util.ObjectServices.GetParamsString("LicencePacket", this.LicencePacket));
            sb.AppendLine(Util.ObjectServices.GetParamsString("StoreUri", this.StoreUri));
            return sb.ToString();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
