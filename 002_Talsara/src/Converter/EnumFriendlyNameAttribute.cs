using System;

namespace Talsara.Converter
{
    /// <summary>
    /// Attribut für Enum-Felder. Legt den Namen des jeweiligen Felds fest.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class EnumFriendlyNameAttribute : System.Attribute
    {
        public EnumFriendlyNameAttribute(string strAttribute)
        {
            FriendlyName = strAttribute;
        }

        /// <summary>
        /// Fester Name des Felds
        /// </summary>
        public string FriendlyName { get; set; }
    }
}
