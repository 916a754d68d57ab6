/*
 * Performs one arithmetic operation between a bound number and an operand for WPF bindings, and
 * solves that operation backwards when the target writes a value back. The operand comes from
 * BindedParameter when it holds a value, otherwise from ConverterParameter, otherwise 0. Operation
 * picks the operator, ParamIsFirst puts the operand on the left, and CalculateOnlyWithWholeNumbers
 * turns inputs and results into int. Where a division by zero would occur, Binding.DoNothing is
 * returned, so the other side of the binding keeps its value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Talsara.Converter
{
    /// <summary>
    /// Deriving from FrameworkElement lets BindedParameter be a dependency property that can take a
    /// binding; Operation, ParamIsFirst and CalculateOnlyWithWholeNumbers are plain properties and
    /// take only fixed values.
    /// </summary>
    public class CalculateDoubleValueConverter : FrameworkElement, IValueConverter
    {
        /// <summary>
        /// ADD is the default operator, because m_oOperator starts at the first member.
        /// </summary>
        public enum Operator
        { ADD, SUB, DIV, MUL }

        /// <summary>
        /// Operator oOperator.
        /// </summary>
        private Operator m_oOperator;

        /// <summary>
        /// Gibt an ob der Parameter an erster Stelle in der Rechnung stehen soll.
        /// </summary>
        private bool m_bParamIsFirst;

        #region Constructors

        /// <summary>
        /// Nicht zu Abhängigkeits-Eigenschaft zu bindender Wert.
        /// </summary>
        public static readonly DependencyProperty BindedParameterProperty =
            DependencyProperty.Register(
                "BindedParameter",
                typeof(Nullable<double>),
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                new UIPropertyMetadata(null));

        #endregion
        #region IValueConverter Member


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double dValue = 0.0;
            // A null or NaN value counts as 0; a string that isn't a number makes System.Convert
            // throw.
            if (value != null && !double.IsNaN(System.Convert.ToDouble(value, culture)))
            {
                if (CalculateOnlyWithWholeNumbers)
                {
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to even:
                    // 2.5 becomes 2 and 3.5 becomes 4.
                    dValue = System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
                }
                else
                {
                    dValue = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
            }
            double dParamValue = 0.0;
            // A bound operand overrides ConverterParameter, which is parsed with the invariant
            // culture, so "0.5" reads the same under any UI culture.
            if (BindedParameter.HasValue)
            {
                dParamValue = BindedParameter.Value;
            }
            else if (parameter != null && !double.IsNaN(System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture)))
            {
                dParamValue = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            }
            if (CalculateOnlyWithWholeNumbers)
            {
                // This cast truncates toward zero, unlike the rounding applied to the value: 2.9
                // becomes 2 and -2.9 becomes -2.
                dParamValue = (int)dParamValue;
            }

            // With ParamIsFirst the operand is on the left. For example, SUB with operand 10 and
            // value 3 gives 10 - 3 = 7; without ParamIsFirst it gives 3 - 10 = -7.
            double dCalcParamFirst = (m_bParamIsFirst) ? (dParamValue) : (dValue);
            double dCalcParamSecond = (m_bParamIsFirst) ? (dValue) : (dParamValue);
            double dResult = 0.0;
            switch (m_oOperator)
            {
                case Operator.ADD:
                    {
                        dResult = dCalcParamFirst + dCalcParamSecond;
                        break;
                    }
                case Operator.SUB:
                    {
                        dResult = dCalcParamFirst - dCalcParamSecond;
                        break;
                    }
                case Operator.MUL:
                    {
                        dResult = dCalcParamFirst * dCalcParamSecond;
                        break;
                    }
                case Operator.DIV:
                    {
                        // DIV with a zero right-hand side returns DoNothing, which leaves the
                        // target unchanged instead of showing infinity.
                        if (dCalcParamSecond != 0)
                        {
                            dResult = dCalcParamFirst / dCalcParamSecond;
                        }
                        else
                        {
                            return Binding.DoNothing;
                       }
                        break;
                    }

            }
            if (CalculateOnlyWithWholeNumbers)
            {
                // The result is truncated again: 7 DIV 2 gives 3.5 and returns 3, so ConvertBack
                // may not restore the source exactly.
                return (int)(dResult);
            }
            return dResult;
        }

        /// <summary>
        /// Reads the value and the operand as Convert does, except that the value is converted with
        /// the binding culture, then solves for the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
                    object parameter, CultureInfo culture)
        {
            double dValue = 0.0;
            if (value != null && !double.IsNaN(System.Convert.ToDouble(value, culture)))
            {
                if (CalculateOnlyWithWholeNumbers)
                {
                    dValue = System.Convert.ToInt32(value, culture);
                }
                else
                {
                    dValue = System.Convert.ToDouble(value, culture);
                }
            }
            double dParamValue = 0.0;
            if (BindedParameter.HasValue)
            {
                dParamValue = BindedParameter.Value;
            }
            else if (parameter != null && !double.IsNaN(System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture)))
            {
                dParamValue = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            }
            if (CalculateOnlyWithWholeNumbers)
            {
                dParamValue = (int)dParamValue;
            }

            // Solves value = x op param, or value = param op x with ParamIsFirst, for x.
            double dResult = 0.0;
            switch (m_oOperator)
            {
                case Operator.ADD:
                    {
                        // Addition is symmetric, so ParamIsFirst has no effect here: a target of 7
                        // with operand 10 gives -3.
                        dResult = dValue - dParamValue;
                        break;
                    }
                case Operator.SUB:
                    {
                        // With ParamIsFirst, 7 = 10 - x gives 10 - 7 = 3; otherwise 7 = x - 10
                        // gives 17.
                        dResult = (m_bParamIsFirst) ? (dParamValue - dValue) : (dValue + dParamValue);
                        break;
                    }
                case Operator.MUL:
                    {
                        // A multiplication by a zero operand can't be undone, so the source stays
                        // unchanged.
                        if (dParamValue != 0)
                        {
                            dResult = dValue / dParamValue;
                        }
                        else
                        {
                            return Binding.DoNothing;
                        }
                        break;
                    }
                case Operator.DIV:
                    {
                        // For value = x / p, x = value * p needs no check; for value = p / x, x =
                        // p / value needs a nonzero value.
                        if (!m_bParamIsFirst)
                        {
                            dResult = dValue * dParamValue;
                        }
                        else if (dValue != 0)
                        {
                            dResult = dParamValue / dValue;
                        }
                        else
                        {
                            return Binding.DoNothing;
                        }
                        break;
                    }
            }
            if (CalculateOnlyWithWholeNumbers)
            {
                return (int)(dResult);
            }
            return dResult;
        }

        #endregion

        #region Properties

        public Operator Operation
        {
            get { return m_oOperator; }
            set { m_oOperator = value; }
        }

        public bool ParamIsFirst
        {
            get { return m_bParamIsFirst; }
            set { m_bParamIsFirst = value; }
        }

        /// <summary>
        /// Null by default, which lets ConverterParameter supply the operand; a bound 0 is used as
        /// 0.
        /// </summary>
        public Nullable<Double> BindedParameter
        {
            get { return (Nullable<Double>)GetValue(BindedParameterProperty); }
            set { SetValue(BindedParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [calculate only with whole numbers].
        /// </summary>
        /// <value>
        /// <c>true</c> if [calculate only with whole numbers]; otherwise, <c>false</c>.
        /// </value>
        public bool CalculateOnlyWithWholeNumbers { get; set; }

        #endregion
    }
}
