/*
 * Compares two bound values and returns IsTrueResult or IsFalseResult. Without a converter
 * parameter, the second value is compared with the first value directly, or with each item if the
 * first value is a collection. With a parameter, the parameter names a property that is read by
 * reflection on both sides, and the two property values are compared instead. Every result goes
 * through GetResultAsTargetType, so a configured text such as "Collapsed" or "True" can serve a
 * Visibility or bool target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using System.Reflection;

namespace Talsara.Converter
{
    public class DBEqualsConverter : IMultiValueConverter
    {
        private object m_oIsTrueResult;
        public object IsTrueResult
        {
            get { return m_oIsTrueResult; }
            set { m_oIsTrueResult = value; }
        }

        private object m_oIsFalseResult;
        public object IsFalseResult
        {
            get { return m_oIsFalseResult; }
            set { m_oIsFalseResult = value; }
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {


            // Anything other than exactly two non-null values skips every comparison and ends at
            // the final IsFalseResult.
            if (values != null &&values.Length == 2 && values[0] != null && values[1] != null)
            {
                if (parameter == null)
                {
                    // A string first value also counts as IEnumerable here, so its characters are
                    // compared one by one with the second value.
                    if (values[0] is IEnumerable)
                    {
                        foreach (var item in values[0] as IEnumerable)
                        {
                            // A null item in the collection never matches, because the second
                            // value is not null.
                            if (object.Equals(item, values[1]))
                            {
                                return GetResultAsTargetType(targetType, IsTrueResult);
                            }
                        }
                        return GetResultAsTargetType(targetType, IsFalseResult);
                    }
                    else
                    {
                        // This uses the first value's Equals, so the runtime types must agree: a
                        // boxed int 1 against a boxed long 1 gives false.
                        if (values[0].Equals(values[1]))
                            return GetResultAsTargetType(targetType, IsTrueResult);
                        else
                            return GetResultAsTargetType(targetType, IsFalseResult);
                    }
                }

                string strParam = parameter.ToString();

                if (values[0] is IEnumerable)
                {
                    PropertyInfo oTestProperty = null;
                    // The property is looked up on the second value's runtime type. If it has no
                    // such property, no item is checked and the result is IsFalseResult.
                    PropertyInfo oCBProperty = values[1].GetType().GetProperty(strParam);
                    if (oCBProperty != null)
                    {
                        object oCbValue = oCBProperty.GetValue(values[1], null);

                        foreach (var item in values[0] as IEnumerable)
                        {
                            // Items are queried until one has the property. After that, the same
                            // PropertyInfo is reused for all later items.
                            if(oTestProperty == null)
                                oTestProperty = item.GetType().GetProperty(strParam);

                            if (oTestProperty != null)
                            {
                                object oValue = oTestProperty.GetValue(item, null);

                                if (object.Equals(oValue, oCbValue))
                                {
                                    return GetResultAsTargetType(targetType, IsTrueResult);
                                }
                            }
                        }
                    }
                    return GetResultAsTargetType(targetType, IsFalseResult);
                }
                else
                {
                    PropertyInfo oTestProperty = values[0].GetType().GetProperty(strParam);
                    PropertyInfo oCBProperty = values[1].GetType().GetProperty(strParam);
                    // If either side lacks the property, this branch returns nothing and control
                    // reaches the IsFalseResult at the end.
                    if (oTestProperty != null && oCBProperty != null)
                    {
                        object oValue = oTestProperty.GetValue(values[0], null);
                        object oCbValue = oCBProperty.GetValue(values[1], null);

                        if (object.Equals(oValue, oCbValue))
                            return GetResultAsTargetType(targetType, IsTrueResult);
                        else
                            return GetResultAsTargetType(targetType, IsFalseResult);
                    }
                }
            }

            return GetResultAsTargetType(targetType, IsFalseResult);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only Visibility and bool targets are converted. For example, "Hidden" becomes
        /// Visibility.Hidden and "false" becomes false. Texts that fail to parse throw. Any other
        /// target type, or a null result, is returned unchanged.
        /// </summary>
        private object GetResultAsTargetType(Type targetType, object oResult)
        {
            if (oResult != null)
            {
                if (targetType == typeof(Visibility))
                {
                    return Enum.Parse(typeof(Visibility), oResult.ToString());
                }
                else if (targetType == typeof(bool))
                {
                    return System.Convert.ToBoolean(oResult.ToString());
                }
            }

            return oResult;
        }
    }
}
