/*
 * Carries a title and an array of order numbers as a plain mutable holder. ToString renders each
 * one as a line through ObjectServices.GetParamsString.
 */
namespace LiftServicesDB.Profile
{
    using System;
    using System.Text;
    using LiftServicesDB.Util;

    public class OrderNumberSeriesProfile
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return m_strTitle; }
            set { m_strTitle = value; }
        }
        private string m_strTitle;

        /// <summary>
        /// Gets or sets the order numbers.
        /// </summary>
        /// <value>The order numbers.</value>
        public String[] OrderNumbers
        {
            get { return m_aOrderNumbers; }
            // Stores the caller's array itself, so later changes to that array show through
            // OrderNumbers.
            set { m_aOrderNumbers = value; }
        }
        private String[] m_aOrderNumbers;

        public override string ToString()
        {
            StringBuilder oSB = new StringBuilder();
            oSB.AppendLine(ObjectServices.GetParamsString("Title", this.Title));
            oSB.AppendLine(ObjectServices.GetParamsString("OrderNumbers", this.OrderNumbers));

            return oSB.ToString();

        }

        /// <summary>
        /// Returns the reference-based hash from object, so two profiles with equal values still
        /// usually hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
