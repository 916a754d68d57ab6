using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Reflection;

namespace Talsara.Converter
{
    /// <summary>
    /// Vergleicht eine Enumeration mit einem Object (String, Zahl, Enumeration)
    /// </summary>
    public sealed class CompareEnumToObjectConverter : IValueConverter
    {
        private object m_oIsEqualsResult;
        /// <summary>
        /// Gibt das Object an, welches dieser Converter liefert, wenn Enum == Methode.
        /// </summary>
        public object IsEqualsResult
        {
            get { return m_oIsEqualsResult; }
            set { m_oIsEqualsResult = value; }
        }

        private object m_oIsNotEqualsResult;
        /// <summary>
        /// Gibt das Object an, welches dieser Converter liefert, wenn Enum != Methode.
        /// </summary>
        public object IsNotEqualsResult
        {
            get { return m_oIsNotEqualsResult; }
            set { m_oIsNotEqualsResult = value; }
        }

        /// <summary>
        /// Value and parameter are compared by enum member name or number, so "Open" and an Open
        /// enum value match alike.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           string strValue = string.Empty;
           string strParam = string.Empty;

            if (value != null)
            {
                strValue = value.ToString();
            }

            if (parameter != null)
            {
                strParam = parameter.ToString();
            }

            Type oEnumType;
            // The enum type is found by name on every call; an unresolved name makes Enum.Parse
            // throw rather than return IsNotEqualsResult.
            if (string.IsNullOrEmpty(NestedInClass))
                oEnumType = Type.GetType(Assembly.CreateQualifiedName(AssemblyName, EnumType));
            else
            {
                var strNestedType = Assembly.CreateQualifiedName(AssemblyName, NestedInClass);
                oEnumType = Type.GetType(strNestedType).GetNestedType(EnumType);
            }

            // A null value becomes an empty string, which Enum.Parse rejects; such input, like a
            // value that names no member, yields IsNotEqualsResult.
            object oEnum;
            try
            {
                oEnum = Enum.Parse(oEnumType , strValue);
            }
            catch (ArgumentException)
            {
                if (oEnumType == null || !oEnumType.IsEnum)
                    throw;
                return IsNotEqualsResult;
            }
            // Several candidates may be given separated by ';', as "Open;Closed"; the first match
            // wins and empty entries are skipped.
            var strParams = strParam.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var strParamSplit in strParams)
            {
                var oMethod = Enum.Parse(oEnumType, strParamSplit);
                if (oEnum.Equals(oMethod))
                    return IsEqualsResult;
            }

            return IsNotEqualsResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// Verschachtelte Enumeration (String angeben)
        public string NestedInClass { get; set; }

        /// Zu testende Enumeration
        public string EnumType { get; set; }

        /// Namespace
        public string AssemblyName { get; set; }
    }
}
