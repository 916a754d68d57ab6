/*
 * Carries a reactivation request that adds the user's postal address and company to the product
 * IDs, activation code, hardware and e-mail address held by ReactivationRequest. The constructor
 * passes the first four arguments to the base constructor and keeps the other eight in private
 * fields.
 */
using System;
using System.Collections.Generic;

namespace ActivationTransfer
{
    /// <summary>
    /// Reaktivierungsanfrage mit der Anschrift des Anwenders.
    /// </summary>
    [Serializable]
    public class AdvancedReactivationRequest : ReactivationRequest
    {
        #region IVariables

        /// <summary>
        /// No property exposes these address fields here; because the class is [Serializable], they
        /// travel as part of the serialized object.
        /// </summary>
        private string m_strCountry;
        private string m_strCompany;
        private string m_strSalutation;
        private string m_strName;
        private string m_strForename;
        private string m_strStreet;
        private string m_strCity;
        private string m_strZip;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor.
        /// </summary>
        public AdvancedReactivationRequest(List<string> aProductIDs, string strActivationCode, HardwareInformation oHardwareInformation, string strEmail,
                                           string strCountry, string strCompany, string strSalutation, string strName, string strForename,
                                           string strStreet, string strCity, string strZip)
            : base(aProductIDs, strActivationCode, oHardwareInformation, strEmail)
        {
            // Values are stored as given, with no check for null or empty strings.
            m_strCountry = strCountry;
            m_strCompany = strCompany;
            m_strSalutation = strSalutation;
            m_strName = strName;
            m_strForename = strForename;
            m_strStreet = strStreet;
            m_strCity = strCity;
            m_strZip = strZip;
        }

        #endregion CCtor
    }
}
