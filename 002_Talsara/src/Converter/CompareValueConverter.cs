/*
 * Turns a bound value into one of two configurable results by comparing it with the converter
 * parameter under the chosen operator. Convert first passes both the value and the parameter to
 * ConverterServices.ChangeType with ValueType and FormatProvider. It then sets one boolean in one
 * of three branches: both sides null, both non-null, or exactly one null. That boolean picks
 * IsEqualsResult or IsNotEqualsResult, which goes through ChangeType again when ResultType is set.
 * ConvertBack never writes back to the source.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using Talsara.Services.Tools;

namespace Talsara.Converter
{
    /// <summary>
    /// With the defaults (ValueType object, operator Equals, no ResultType), a binding yields the
    /// boxed true when value and parameter are equal and false otherwise.
    /// </summary>
    public sealed class CompareValueConverter : IValueConverter 
    {
        #region declaration

        /// <summary>
        /// Das Ergebnis bei erf llter Bedingung.
        /// </summary>
        private object m_oIsEqualsResult = true;

        /// <summary>
        /// Das Ergebnis bei nicht erf llter Bedingung.
        /// </summary>
        private object m_oIsNotEqualsResult = false;

        /// <summary>
        /// Der zu vergleichende Typ (object).
        /// </summary>
        private Type m_oValueType = typeof(object);

        /// <summary>
        /// Der Typ, in den das Ergebnis gewandelt wird.
        /// </summary>
        private Type m_oResultType = null;

        /// <summary>
        /// Der zu verwendende Vergleichsoperator.
        /// </summary>
        private Operator m_eOperator = Operator.Equals;

        /// <summary>
        /// Vergleichsoperatoren.
        /// </summary>
        public enum Operator
        {
            /// <summary>
            /// 'Kleiner als'-Operator
            /// </summary>
            LessThan,
            /// <summary>
            /// 'Kleiner gleich'-Operator
            /// </summary>
            LessThanOrEquals,
            /// <summary>
            /// '='-Operator
            /// </summary>
            Equals,
            /// <summary>
            /// 'Gr er gleich'-Operator
            /// </summary>
            GreaterThanOrEquals,
            /// <summary>
            /// 'Gr er als'-Operator
            /// </summary>
            GreaterThan,
            /// <summary>
            /// '&lt;&gt;'-Operator
            /// </summary>
            NotEquals
        }

        #endregion declaration

        /// <summary>
        /// Value and parameter go through the same ChangeType call with ValueType, so Equals and
        /// CompareTo work on the converted objects rather than on the raw binding value and
        /// parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //Convert to the compare type.
            object oConvertedValue = ConverterServices.ChangeType(value, ValueType, FormatProvider);
            object oConvertedParameter = ConverterServices.ChangeType(parameter, ValueType, FormatProvider);

            //Result of the comparison.
            bool bIsResultEquals = false;

            //Compare with Equals operator if both values are null.
            if (oConvertedValue == null && oConvertedParameter == null)
            {
                // Two nulls count as equal. The operators that include equality give true, and
                // LessThan, GreaterThan and NotEquals give false.
                if (m_eOperator == Operator.Equals ||
                    m_eOperator == Operator.GreaterThanOrEquals ||
                    m_eOperator == Operator.LessThanOrEquals)
                {
                    bIsResultEquals = true;
                }
                else
                {
                    bIsResultEquals = false;
                }
            }
            else if (oConvertedValue != null && oConvertedParameter != null)
            {
                if (m_eOperator == Operator.Equals)
                {
                    // The converted value's own Equals decides. For example, boxed ints 3 and 3
                    // are equal even though they are different objects.
                    bIsResultEquals = oConvertedValue.Equals(oConvertedParameter);
                }
                else if (m_eOperator == Operator.NotEquals)
                {
                    bIsResultEquals = !oConvertedValue.Equals(oConvertedParameter);
                }
                else
                {
                    // Ordering operators start at false and stay false when the converted value
                    // does not implement IComparable.
                    bIsResultEquals = false;

                    // Try to cast to IComparable and compare.
                    IComparable oValue = oConvertedValue as IComparable;
                    IComparable oCompare = oConvertedParameter as IComparable;
                    if (oValue != null && oConvertedParameter != null)
                    {
                        // The sign of CompareTo drives the result. Value 3 against parameter 5
                        // gives a negative number, so LessThan and LessThanOrEquals yield true and
                        // GreaterThan and GreaterThanOrEquals yield false.
                        int iCompareValue = oValue.CompareTo(oCompare);
                        if (m_eOperator == Operator.LessThan)
                        {
                            bIsResultEquals = iCompareValue < 0;
                        }
                        else if (m_eOperator == Operator.GreaterThan)
                        {
                            bIsResultEquals = iCompareValue > 0;
                        }
                        else if (m_eOperator == Operator.LessThanOrEquals)
                        {
                            bIsResultEquals = iCompareValue <= 0;
                        }
                        else if (m_eOperator == Operator.GreaterThanOrEquals)
                        {
                            bIsResultEquals = iCompareValue >= 0;
                        }
                    }
                }
            }
            else
            {
                // Exactly one side null is false for every operator except NotEquals.
                bIsResultEquals = m_eOperator == Operator.NotEquals;
            }

            // With ResultType set, the selected result object is passed through ChangeType to that
            // type. Without it, the stored object is returned as is.
            if (m_oResultType != null)
            {
                if (bIsResultEquals)
                {
                    return ConverterServices.ChangeType(IsEqualsResult, m_oResultType, FormatProvider);
                }
                else
                {
                    return ConverterServices.ChangeType(IsNotEqualsResult, m_oResultType, FormatProvider);
                }
            }
            else
            {
                if (bIsResultEquals)
                {
                    return IsEqualsResult;
                }
                else
                {
                    return IsNotEqualsResult;
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing tells WPF to leave the source untouched, so a TwoWay binding never
            // writes anything back through this converter.
            return Binding.DoNothing;
        }

        /// <summary>
        /// Returned when the comparison holds; it defaults to the boxed true.
        /// </summary>
        public object IsEqualsResult
        {
            get { return m_oIsEqualsResult; }
            set { m_oIsEqualsResult = value; }
        }

        /// <summary>
        /// Returned when the comparison fails; it defaults to the boxed false.
        /// </summary>
        public object IsNotEqualsResult
        {
            get { return m_oIsNotEqualsResult; }
            set { m_oIsNotEqualsResult = value; }
        }

        /// <summary>
        /// The type that both value and parameter are converted to before comparing; it defaults to
        /// object.
        /// </summary>
        public Type ValueType
        {
            get { return m_oValueType; }
            set { m_oValueType = value; }
        }

        /// <summary>
        /// Optional. When it is null, Convert returns the result objects unconverted.
        /// </summary>
        public Type ResultType
        {
            get { return m_oResultType; }
            set { m_oResultType = value; }
        }

        /// <summary>
        /// Der zu verwendende Vergleichsoperator.
        /// </summary>
        public Operator EqualsOperator
        {
            get { return m_eOperator; }
            set { m_eOperator = value; }
        }

        /// <summary>
        /// Convert passes this culture to every ChangeType call and ignores its own culture
        /// argument. It is null until set.
        /// </summary>
        public CultureInfo FormatProvider
        {
            get;
            set;
        }
    }
}
