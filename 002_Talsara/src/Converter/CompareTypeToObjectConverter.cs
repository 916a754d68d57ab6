using System;
using System.Globalization;
using System.Windows.Data;
using System.Reflection;

namespace Talsara.Converter
{
    /// <summary>
    /// Compares the input to the parameter and returns the result in the corresponding result
    /// </summary>
    public sealed class CompareTypeToObjectConverter : IValueConverter
    {
        /// <summary>
        /// A Type value is compared directly; any other value is taken as a type name and resolved
        /// in AssemblyName.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type valueType = null;
            Type paramType = null;
            string strValueType = string.Empty;
           string strParamType = string.Empty;

            if (value is Type)
            {
               valueType = value as Type;
            }
            else if (value != null)
            {
               strValueType = value.ToString();
               // Type.GetType returns null for a name it cannot resolve, which then yields
               // IsNotEqualsResult.
               valueType = Type.GetType(Assembly.CreateQualifiedName(AssemblyName, strValueType));
            }

            if (parameter != null)
            {
               strParamType = parameter.ToString();
               paramType = Type.GetType(Assembly.CreateQualifiedName(AssemblyName, strParamType));
            }

            // The parameter is always resolved by name, so a Type object given as parameter is
            // matched only through its ToString text.
            if (valueType != null && valueType.Equals(paramType))
            {
               return IsEqualsResult;
            }
            return IsNotEqualsResult;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets or sets the is equals result.
        /// </summary>
        /// <value>The is equals result.</value>
        public object IsEqualsResult { get; set; }

        /// <summary>
        /// Gets or sets the is not equals result.
        /// </summary>
        /// <value>The is not equals result.</value>
        public object IsNotEqualsResult { get; set; }

        public string AssemblyName { get; set; }
    }
}
