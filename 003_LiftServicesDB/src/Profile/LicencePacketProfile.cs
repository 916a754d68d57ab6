/*
 * Holds a set of licence packet settings: ID, subject category, name, short name, a single licence
 * type or a list of them, and several flags. The plain get/set properties do no validation.
 * ToString writes each setting except ID on its own line through ObjectServices.GetParamsString,
 * and GetHashCode keeps the default reference hash.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LiftServicesDB.EntityDataModel;

using LiftServicesDB.Util;

namespace LiftServicesDB.Profile
{
    public class LicencePacketProfile
    {
        private int? m_iID;

        public int? ID
        {
            get { return m_iID; }
            set { m_iID = value; }
        }
        private bool m_bRestrictIfSubjectIsNull;

        public bool RestrictIfSubjectIsNull
        {
            get { return m_bRestrictIfSubjectIsNull; }
            set { m_bRestrictIfSubjectIsNull = value; }
        }
        private Category m_oCategory;

        /// <summary>
        /// The backing field is named for a category while the property is named Subject; both
        /// refer to this one Category value.
        /// </summary>
        public Category Subject
        {
            get { return m_oCategory; }
            set { m_oCategory = value; }
        }
        private string m_strName;

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }
        /// <summary>
        /// Defaults to LicenceTypeEnum.None, whereas LicenceTypes below starts as null. The two are
        /// independent: setting one does not change the other.
        /// </summary>
        private LicenceTypeEnum m_oLicenceType = LicenceTypeEnum.None;

        public LicenceTypeEnum LicenceType
        {
            get { return m_oLicenceType; }
            set { m_oLicenceType = value; }
        }
        private List<LicenceTypeEnum> m_oLicenceTypes = null;

        public List<LicenceTypeEnum> LicenceTypes
        {
            get { return m_oLicenceTypes; }
            set { m_oLicenceTypes = value; }
        }
        private bool m_bCountExercises;
        private bool m_bCountDocuments;
        /// <summary>
        /// Starts as null, as does m_bIsLiftProduct below; null is a third state, distinct from
        /// false. The two non-nullable count flags start as false.
        /// </summary>
        private Nullable<bool> m_bIsInternetEnabling = null;

        public bool CountExercises
        {
            get { return m_bCountExercises; }
            set
            { m_bCountExercises = value ; }
        }

        public bool CountDocuments
        {
            get { return m_bCountDocuments; }
            set
            { m_bCountDocuments = value; }
        }

        public Nullable<bool> IsInternetEnabling
        {
            get { return m_bIsInternetEnabling; }
            set { m_bIsInternetEnabling = value; }
        }

        private Nullable<bool> m_bIsLiftProduct;

        public Nullable<bool> IsLiftProduct
        {
            get { return m_bIsLiftProduct; }
            set { m_bIsLiftProduct = value; }
        }
        private string m_strShortName;

        public string ShortName
        {
            get { return m_strShortName; }
            set { m_strShortName = value; }
        }

        /// <summary>
        /// Produces ten lines, one per setting except ID. LicenceTypes is read straight from its
        /// field and is null when it has never been assigned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder oBuilder = new StringBuilder();
            oBuilder.AppendLine(ObjectServices.GetParamsString("Subject", this.Subject));
            oBuilder.AppendLine(ObjectServices.GetParamsString("RestrictIfSubjectIsNull", this.RestrictIfSubjectIsNull));
            oBuilder.AppendLine(ObjectServices.GetParamsString("Name", this.Name));
            oBuilder.AppendLine(ObjectServices.GetParamsString("LicenceType", this.LicenceType));
            oBuilder.AppendLine(ObjectServices.GetParamsString("LicenceTypes", m_oLicenceTypes));
            oBuilder.AppendLine(ObjectServices.GetParamsString("CountExercises", this.CountExercises));
            oBuilder.AppendLine(ObjectServices.GetParamsString("CountDocuments", this.CountDocuments));
            oBuilder.AppendLine(ObjectServices.GetParamsString("IsInternetEnabling", this.IsInternetEnabling));
            oBuilder.AppendLine(ObjectServices.GetParamsString("IsLiftProduct", this.IsLiftProduct));
            oBuilder.AppendLine(ObjectServices.GetParamsString("ShortName", this.ShortName));
            return oBuilder.ToString();
        }

        /// <summary>
        /// Delegates to object.GetHashCode, so two profiles with equal settings still hash by
        /// reference.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
