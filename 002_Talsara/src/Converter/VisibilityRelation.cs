using System;
using System.Windows.Data;
using System.Windows;

namespace Talsara.Converter
{
    /// <summary>
    /// Erm glicht die Relationierung von mehreren Visibilities.
    /// </summary>
    public class VisibilityRelation : IMultiValueConverter
    {
        #region declarations

        /// <summary>
        /// Logische Operatoren.
        /// </summary>
        public enum LogicalOperator
        {
            /// <summary>
            /// Logisches AND.
            /// </summary>
            AND,

            /// <summary>
            /// Logisches OR.
            /// </summary>
            OR
        }

        /// <summary>
        /// Der aktive Operator.
        /// </summary>
        private LogicalOperator m_oOperator = LogicalOperator.AND;

        #endregion

        #region convert

        /// <summary>
        /// Umwandlung der Werte in das Sichtbarkeits-Objekt.
        /// </summary>
        /// <param name="values">Die zu wandelnden Werte.</param>
        /// <param name="targetType">Der Zieltyp.</param>
        /// <param name="parameter">Der zus tzliche Parameter.</param>
        /// <param name="culture">Die lokale Kultur.</param>
        /// <returns>Das Sichtbarkeits-Objekt.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No inputs leaves the target unchanged.
            if (values.Length <= 0)
            {
                return Binding.DoNothing;
            }

            Visibility? eValue = null;

            // The first Visibility or string value is the start value; values of other types
            // before it are skipped.
            int iPosition = 0;
            for (iPosition = 0; iPosition < values.Length; iPosition++)
            {
                if (values[iPosition] is Visibility)
                {
                    eValue = (Visibility)values[iPosition];
                    break;
                }
                else if (values[iPosition] is string)
                {
                    // Strings must be a Visibility name; Enum.Parse throws otherwise.
                    eValue = (Visibility)Enum.Parse(typeof(Visibility), values[iPosition].ToString());
                    break;
                }
            }

            // No usable value at all leaves the target unchanged.
            if (!eValue.HasValue)
            {
                return Binding.DoNothing;
            }

            // Remaining values are combined one by one; values of other types are skipped.
            for (int i = iPosition + 1; i < values.Length; i++)
            {
                Visibility? eCompareValue = null;

                if (values[i] is Visibility)
                {
                    eCompareValue = (Visibility)values[i];
                }
                else if (values[i] is string)
                {
                    eCompareValue = (Visibility)Enum.Parse(typeof(Visibility), values[i].ToString());
                }

                if (eCompareValue.HasValue)
                {
                    switch (m_oOperator)
                    {
                        case LogicalOperator.AND:
                            // AND: Collapsed beats Hidden beats Visible. Example: Visible, Hidden,
                            // Visible gives Hidden.
                            eValue = CompareAND(eValue.Value, eCompareValue.Value);
                            break;
                        case LogicalOperator.OR:
                            // OR: Visible beats Hidden beats Collapsed. Example: Collapsed, Hidden
                            // gives Hidden.
                            eValue = CompareOR(eValue.Value, eCompareValue.Value);
                            break;
                    }
                }
            }

            return eValue;
        }

        /// <summary>
        /// R ckw rtsumwandlung.
        /// </summary>
        /// <param name="value">R ckw rtswert.</param>
        /// <param name="targetTypes">Die Zieltypen.</param>
        /// <param name="parameter">Der zus tzliche Parameter.</param>
        /// <param name="culture">Die lokale Kultur.</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Vergleicht mittels AND die bergebenen Werte.
        /// </summary>
        /// <param name="oA">Wert A.</param>
        /// <param name="oB">Wert B.</param>
        /// <returns>Das Ergebnis.</returns>
        private Visibility CompareAND(Visibility oA, Visibility oB)
        {
            // Collapsed wins over Hidden, so hiding without layout space takes priority.
            if (oA == Visibility.Collapsed || oB == Visibility.Collapsed)
            {
                return Visibility.Collapsed;
            }
            else if (oA == Visibility.Hidden || oB == Visibility.Hidden)
            {
                return Visibility.Hidden;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Vergleicht mittels OR die bergebenen Werte.
        /// </summary>
        /// <param name="oA">Wert A.</param>
        /// <param name="oB">Wert B.</param>
        /// <returns>Das Ergebnis.</returns>
        private Visibility CompareOR(Visibility oA, Visibility oB)
        {
            if (oA == Visibility.Visible || oB == Visibility.Visible)
            {
                return Visibility.Visible;
            }
            else if (oA == Visibility.Hidden || oB == Visibility.Hidden)
            {
                return Visibility.Hidden;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        #endregion


        #region public properties

        /// <summary>
        /// Verwendeter logischer Operator.
        /// </summary>
        public LogicalOperator Operator
        {
            get { return m_oOperator; }
            set { m_oOperator = value; }
        }

        #endregion
    }
}
