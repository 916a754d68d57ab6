/*
 * Folds the bool values of a multi-binding with AND, OR or XOR. When the target is a Visibility,
 * it maps the result to VisibilityForTrue or VisibilityForFalse; otherwise it returns the bool
 * itself. Values that are not bool are ignored. If none is bool, or the array is empty, the
 * binding is left unchanged through Binding.DoNothing.
 */
namespace Talsara.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class MultipleBoolVisibilityConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Both visibilities default to Visible, the zero member of Visibility, until they are set.
        /// </summary>
        private Visibility m_oVisibilityForTrue;
        private Visibility m_oVisibilityForFalse;
        private LogicalOperator m_oOperator = LogicalOperator.AND;

        /// <summary>
        /// Builds one DoNothing entry per target type, matching the length the binding engine
        /// expects.
        /// </summary>
        private object[] CreateBlankConvertBackArray(Type[] targetTypes)
        {
            object[] oReturn = new object[targetTypes.Length];

            for (int i = 0; i < oReturn.Length; i++)
            {
                oReturn[i] = Binding.DoNothing;
            }

            return oReturn;
        }

        #region IMultiValueConverter Members
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length <= 0)
            {
                return Binding.DoNothing;
            }
            else
            {
                bool? bResult = null;
                int i = 0;
                // The first bool seeds the result, and i keeps its index so the fold starts after
                // it.
                for (i = 0; i < values.Length; i++)
                {
                    if (values[i] is bool)
                    {
                        bResult = (bool)values[i];
                        break;
                    }
                }
                if (bResult.HasValue == false)
                {
                    return Binding.DoNothing;
                }
                else
                {
                    // Example: true, "x", false, true gives true with OR, false with AND, and
                    // false with XOR (true ^ false ^ true).
                    for (int j = i + 1; j < values.Length; j++)
                    {
                        if (values[j] is bool)
                        {
                            bool bCurrent = (bool)values[j];

                            switch (m_oOperator)
                            {
                                case LogicalOperator.AND:
                                    bResult = bResult.Value && bCurrent;
                                    break;
                                case LogicalOperator.OR:
                                    bResult = bResult.Value || bCurrent;
                                    break;
                                case LogicalOperator.XOR:
                                    // This is equivalent to bResult != bCurrent, so XOR over many
                                    // values is true when an odd number of them are true.
                                    bResult = !(bResult.Value == bCurrent);
                                    break;
                                default:
                                    break;
                            }

                        }
                    }//End: for
                }//End: else

                // Only an exact Visibility target maps the result; for a bool? or object target,
                // the boxed bool is returned.
                if (targetType == typeof(Visibility))
                {
                    return bResult.Value ? m_oVisibilityForTrue : m_oVisibilityForFalse;
                }
                else
                {
                    return bResult;
                }
            }//End: else
        }// End: Method

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every source gets Binding.DoNothing, so writing to the target never updates the
            // sources.
            object[] oReturn = CreateBlankConvertBackArray(targetTypes);
            return oReturn;
        }

        #endregion

        #region Public Enum

        public enum LogicalOperator
        {
            AND, OR, XOR
        }
        #endregion

        #region Public Propertys

        public Visibility VisibilityForTrue
        {
            set { this.m_oVisibilityForTrue = value; }
            get { return this.m_oVisibilityForTrue; }
        }

        public Visibility VisibilityForFalse
        {
            set { this.m_oVisibilityForFalse = value; }
            get { return this.m_oVisibilityForFalse; }
        }

        public LogicalOperator Operator
        {
            get { return this.m_oOperator; }
            set { this.m_oOperator = value; }
        }
        #endregion
    }
}
