/*
 * Attribute holding a resource name that reflection code can read to find display text; one
 * element may carry several.
 */
using System;

namespace Talsara.Converter
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class EnumFriendlyNameResourceAttribute : Attribute
    {
        public EnumFriendlyNameResourceAttribute(string strResourceName)
        {
            FriendlyNameResource = strResourceName;
        }
        
        public string FriendlyNameResource { get; set; }
    }
}
