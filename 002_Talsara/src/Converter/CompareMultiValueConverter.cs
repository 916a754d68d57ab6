/*
 * Decides whether all bound values are equal after converting each to ValueType, and returns
 * IsEqualsResult or IsNotEqualsResult, optionally converted to ResultType. ChangeType does both
 * conversions: enum names are parsed, names or #AARRGGBB strings become brushes when the type is
 * Brushes, and other values go through Convert.ChangeType unless they already have the target
 * type. With ValueType left at object, values are compared as they arrive.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;
using System.Reflection;
using Talsara.Services.Tools;

namespace Talsara.Converter
{
    public sealed class CompareMultiValueConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// These defaults give a plain boolean result: true when all values match and false
        /// otherwise.
        /// </summary>
        private object m_oIsEqualsResult =  true;
        private object m_oIsNotEqualsResult = false;
        private System.Type m_oValueType = typeof(object);
        /// <summary>
        /// Null means the result objects are returned unconverted.
        /// </summary>
        private System.Type m_oResultType = null;

        #region IMultiValueConverter Members
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            List<Object> oList = new List<object>();
            foreach (object oItem in values)
            {
                // Null and DependencyProperty.UnsetValue both become null, so an unresolved
                // binding compares equal to a null one.
                if (oItem != null && oItem != DependencyProperty.UnsetValue)
                {
                    oList.Add(ChangeType(oItem, this.ValueType));
                }
                else
                {
                    oList.Add(null);
                }
            }
            // Each value is compared with the first, not with its neighbour. At least one value is
            // expected, because oList[0] is read unconditionally.
            object oLastItem = oList[0];
            bool bResult = true;
            for (int i = 1; i < oList.Count; i++)
            {
                // A null first value matches only later nulls. A non-null first value uses Equals,
                // so a later null gives false.
                if (oLastItem == null && oList[i] != null)
                {
                    bResult = false;
                    break;
                }
                else if (oLastItem != null && oLastItem.Equals(oList[i]) == false)
                {
                    bResult = false;
                    break;
                }
            }

            // Converter des Rückgabewertes
            if (this.m_oResultType != null)
            {
                // The result objects are converted on each call, so a XAML string such as
                // "Collapsed" becomes a Visibility member when ResultType is Visibility.
                if (bResult)
                    return ChangeType(this.IsEqualsResult, m_oResultType);
                else
                    return ChangeType(this.IsNotEqualsResult, m_oResultType);
            }
            else
            {
                if (bResult)
                    return this.IsEqualsResult;
                else
                    return this.IsNotEqualsResult;
            }
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("ConvertBack für CompareMultiValueConverter wird nicht unterstützt.");
        }

        #endregion

        #region Public Propertys
        public object IsEqualsResult
        {
            set
            {
                this.m_oIsEqualsResult = value;
            }
            get
            {
                return this.m_oIsEqualsResult;
            }
        }

        public object IsNotEqualsResult
        {
            set
            {
                this.m_oIsNotEqualsResult = value;
            }
            get
            {
                return this.m_oIsNotEqualsResult;
            }
        }

        public Type ValueType
        {
            set
            {
                this.m_oValueType = value;
            }
            get
            {
                return this.m_oValueType;
            }
        }

        public Type ResultType
        {
            set
            {
                this.m_oResultType = value;
            }
            get
            {
                return this.m_oResultType;
            }
        }
        #endregion

        #region Private Methods
        private object ChangeType(object oValue, Type oType)
        {
            // Enum.Parse takes the value's text, e.g. "Visible" for Visibility. A null value
            // throws ArgumentException, and an unknown name makes Enum.Parse throw.
            if (oType.IsEnum == true)
            {
                if (oValue != null)
                    return Enum.Parse(oType, oValue.ToString());
                else
                    throw new ArgumentException("Der Wert '" + oValue + "' exisitiert nicht in der Enum vom Typ '" + oType + "'");
            }
            else if (oType == typeof(System.Windows.Media.Brushes))
            {
                if (oValue == null)
                    return null;

                // Brush befindet sich in der Klasse Brushes
                PropertyInfo oPi = oType.GetProperty(oValue.ToString());
                // A name such as "Red" resolves to the static Brushes property; any other text is
                // read as a colour.
                if (oPi != null)
                    return oPi.GetValue(null, null);
                else
                    return new SolidColorBrush(this.GetAsColor(oValue));
            }
            else if (oValue == null)
            {
                // ConverterServices gives the zero or false default boxed as the requested type.
                return ConverterServices.ChangeType(null, oType, null);
            }
            else if (oType.IsInstanceOfType(oValue))
            {
                return oValue;
            }
            else
            {
                // Convert.ChangeType needs IConvertible values and throws for incompatible pairs,
                // for example a non-numeric string converted to int.
                return System.Convert.ChangeType(oValue, oType);
            }
        }

        private Color GetAsColor(object oValue)
        {
            string sHexColor = "";
            Color oResultColor = Colors.Transparent;

            if (oValue != null)
                sHexColor = oValue.ToString();

            // Hartcoded könnte hier auch eine Color-Definition geschehen
            if (sHexColor.StartsWith("#") == true && sHexColor.Length == 9)
            {
                byte oA = System.Convert.ToByte("0x" + sHexColor.Substring(1, 2), 16);
                byte oR = System.Convert.ToByte("0x" + sHexColor.Substring(3, 2), 16);
                byte oG = System.Convert.ToByte("0x" + sHexColor.Substring(5, 2), 16);
                byte oB = System.Convert.ToByte("0x" + sHexColor.Substring(7, 2), 16);
                oResultColor = Color.FromArgb(oA, oR, oG, oB);
            }
            return oResultColor; 
        }
        #endregion
    }
}
