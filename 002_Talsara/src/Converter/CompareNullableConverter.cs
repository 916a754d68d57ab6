using System;
using System.Globalization;
using System.Windows.Data;

namespace Talsara.Converter
{
    /// <summary>
    /// Compares the input to the parameter and returns the result in the corresponding result
    /// </summary>
    public sealed class CompareNullableConverter : IValueConverter
    {
        /// <summary>
        /// Defaults give true for a value equal to the parameter and for a non-null value, false
        /// otherwise.
        /// </summary>
        private object m_oIsEqualsParamResult = true;
        private object m_oIsNotEqualsParamResult = false;
        private object m_oIsNullResult = false;
        private object m_oIsNotNullResult = true;
        private Type m_oValueType = typeof(object);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null wins over the parameter check, so a null value never compares equal even to a
            // null parameter.
            if (value == null)
            {
                return m_oIsNullResult;
            }
            else
            {
                if (parameter != null)
                {
                    // Both sides are converted to ValueType before comparing so "5" as parameter
                    // matches the int 5; with the default object type the comparison is by the
                    // original types.
                    object oValue = ValueType == typeof(object) ? value : System.Convert.ChangeType(value, ValueType);
                    // ChangeType throws when a value cannot convert, for example the text "abc" to
                    // int.
                    object oParam = ValueType == typeof(object) ? parameter : System.Convert.ChangeType(parameter, ValueType);
                    if (oValue.Equals(oParam))
                    {
                        return m_oIsEqualsParamResult;
                    }
                    return m_oIsNotEqualsParamResult;
                }
                return m_oIsNotNullResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets or sets the is equals param result.
        /// </summary>
        /// <value>The is equals param result.</value>
        public object IsEqualsParamResult
        {
            get { return m_oIsEqualsParamResult; }
            set { m_oIsEqualsParamResult = value; }
        }

        /// <summary>
        /// Gets or sets the is not equals param result.
        /// </summary>
        /// <value>The is not equals param result.</value>
        public object IsNotEqualsParamResult
        {
            get { return m_oIsNotEqualsParamResult; }
            set { m_oIsNotEqualsParamResult = value; }
        }

        /// <summary>
        /// Gets or sets the is null result.
        /// </summary>
        /// <value>The is null result.</value>
        public object IsNullResult
        {
            get { return m_oIsNullResult; }
            set { m_oIsNullResult = value; }
        }

        /// <summary>
        /// Gets or sets the is not null result.
        /// </summary>
        /// <value>The is not null result.</value>
        public object IsNotNullResult
        {
            get { return m_oIsNotNullResult; }
            set { m_oIsNotNullResult = value; }
        }

        /// <summary>
        /// Die Ziefetyp für die Konvertierung.
        /// </summary>
        public Type ValueType
        {
            get { return m_oValueType; }
            set { m_oValueType = value; }
        }

    }
}
