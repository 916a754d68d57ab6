/*
 * Holds the values that describe order numbers as plain mutable data, and formats them as text.
 * The nullable booleans give three states, so each can be left unset (null) as well as true or
 * false; Free is a plain bool and is always one of the two. ToString emits one line per property
 * through ObjectServices.GetParamsString, and GetHashCode keeps the base identity hash.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LiftServicesDB.Util;

namespace LiftServicesDB.Profile
{
    public class OrderNumberProfile
    {
        private bool m_oFree;
        private string m_strCode;
        private string m_strTitle;
        private string m_strDescription;
        private bool? m_bIsInternetEnabling;
        private bool? m_bIsLiftProduct;
        /// <summary>
        /// Both lists start out null and nothing in this class creates them, so a caller must
        /// assign a list before adding to it.
        /// </summary>
        private List<LicenceTypeEnum> m_oLicenceTypes;
        private List<ProductTypeEnum> m_oProductTypes;
        private bool? m_bLoadDemo;
        public bool? m_bIsPublished;

        /// <summary>Kostenlose Bestellnummer</summary>
        public bool Free
        {
            get { return m_oFree; }
            set { m_oFree = value; }
        }

        /// <summary>Code der Bestellnummer</summary>
        public string Code
        {
            get { return m_strCode; }
            set { m_strCode = value; }
        }

        /// <summary>Bezeichnung</summary>
        public string Title
        {
            get { return m_strTitle; }
            set { m_strTitle = value; }
        }

        /// <summary>Langtext</summary>
        public string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }

        /// <summary>Diese Version ist teilweise auf Internet freigeschaltet</summary>
        public bool? IsInternetEnabling
        {
            get { return m_bIsInternetEnabling; }
            set { m_bIsInternetEnabling = value; }
        }

        /// <summary>Diese Version ist ein Lift-Produkt</summary>
        public bool? IsLiftProduct
        {
            get { return m_bIsLiftProduct; }
            set { m_bIsLiftProduct = value; }
        }

        /// <summary>Zugehörige Lizenztypen</summary>
        public List<LicenceTypeEnum> LicenceTypes
        {
            get { return m_oLicenceTypes; }
            set { m_oLicenceTypes = value; }
        }

        /// <summary>Zugehörige Produkttypen</summary>
        public List<ProductTypeEnum> ProductTypes
        {
            get { return m_oProductTypes; }
            set { m_oProductTypes = value; }
        }

        /// <summary>Demo-Daten laden</summary>
        public bool? LoadDemo
        {
            get { return m_bLoadDemo; }
            set { m_bLoadDemo = value; }
        }

        /// <summary>Veröffentlicht</summary>
        public bool? IsPublished
        {
            get { return m_bIsPublished; }
            set { m_bIsPublished = value; }
        }

        #region toString, hc
        /// <summary>
        /// Each line comes from GetParamsString, given a label and a value. The two lists and the
        /// nullable flags are passed as they are, in the order the fields are declared.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ObjectServices.GetParamsString("Free", this.Free));
            sb.AppendLine(ObjectServices.GetParamsString("Code", this.Code));
            sb.AppendLine(ObjectServices.GetParamsString("Title", this.Title));
            sb.AppendLine(ObjectServices.GetParamsString("Description", this.Description));
            sb.AppendLine(ObjectServices.GetParamsString("IsInternetEnabling", this.IsInternetEnabling));
            sb.AppendLine(ObjectServices.GetParamsString("IsLiftProduct", this.IsLiftProduct));
            sb.AppendLine(ObjectServices.GetParamsString("LicenceTypes", this.LicenceTypes));
            sb.AppendLine(ObjectServices.GetParamsString("ProductTypes", this.ProductTypes));
            sb.AppendLine(ObjectServices.GetParamsString("LoadDemo", this.LoadDemo));
            sb.AppendLine(ObjectServices.GetParamsString("IsPublished", this.IsPublished));
            return sb.ToString();
        }

        /// <summary>
        /// Returns the identity hash inherited from object, so two instances with the same field
        /// values are not made to hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
