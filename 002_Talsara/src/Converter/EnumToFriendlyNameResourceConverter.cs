/*
 * Maps an enum value to a localized display string. Convert finds the enum field named by the
 * value's text. It takes the resource key from that field's EnumFriendlyNameResourceAttribute when
 * the key is non-empty, and otherwise uses the member name. It reads that key from a
 * ResourceManager that is built once from the Resources and AssemblyName properties. Values
 * without a matching field fall back to their ToString text.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Reflection;
using System.Resources;

namespace Talsara.Converter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameResourceConverter : IValueConverter
    {
        private ResourceManager m_oResourceManager = null;

        /// <summary>
        /// A shortcut for calls from code: it uses the current culture, no target type and no
        /// parameter, and returns the result cast to string.
        /// </summary>
        public string Convert(object value)
        {
            return Convert(value, null, null, System.Globalization.CultureInfo.CurrentCulture) as string;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // GetField by ToString finds a field only for a named member. A combined flags value
            // such as "A, B", or a number outside the enum, gives null and takes the ToString
            // branch.
            FieldInfo oEnumInfo = value.GetType().GetField(value.ToString());
            if (oEnumInfo != null)
            {
                EnumFriendlyNameResourceAttribute[] oNameResources = (EnumFriendlyNameResourceAttribute[])oEnumInfo.GetCustomAttributes(typeof(EnumFriendlyNameResourceAttribute), false);
                string strName = (oNameResources.Length > 0 && !string.IsNullOrEmpty(oNameResources[0].FriendlyNameResource)) ? oNameResources[0].FriendlyNameResource : value.ToString();

                // Resource suchen
                return GetResourceManager().GetString(strName);
            }
            else
            {
                return value.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Cant convert back");
        }

        #endregion

        /// <summary>
        /// The manager is created on the first lookup and then cached. Resources and AssemblyName
        /// must therefore be set before the first conversion; later changes to them have no effect.
        /// </summary>
        private ResourceManager GetResourceManager()
        {
            if (m_oResourceManager == null)
            {
                // Resources serves twice: as the type name used to locate the assembly, and as the
                // base name of the resource set.
                Type oResType = Type.GetType(Assembly.CreateQualifiedName(AssemblyName, Resources));
                m_oResourceManager = new ResourceManager(Resources, oResType.Assembly);
            }

            return m_oResourceManager;
        }

        public string Resources
        {
            get;
            set;
        }

        public string AssemblyName
        {
            get;
            set;
        }
    }
}
