using System;
using System.Windows.Data;

namespace Talsara.Converter
{
    /// <summary>
    /// Ein Converter der prüft, ob der als Wert übergebene Objektverweis <see langword="null"/> ist.
    /// Die Ergebnisse für beide Fälle werden im Converter definiert.
    /// </summary>
    public sealed class IsNullObjectConverter : IValueConverter
    {
        private object m_oIsNullResult;
        private object m_oIsNotNullResult;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ReferenceEquals avoids any overloaded equality on the bound value.
            if (object.ReferenceEquals(value, null))
            {
                return IsNullResult;
            }
            return IsNotNullResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; changes from the target never reach the source.
            return Binding.DoNothing;
        }

        /// <summary>
        /// Both results default to null until set, typically in XAML.
        /// </summary>
        public object IsNullResult 
        {
            get { return m_oIsNullResult; }
            set { m_oIsNullResult = value; }
        }

        public object IsNotNullResult
        {
            get { return m_oIsNotNullResult; }
            set { m_oIsNotNullResult = value; }
        }
    }
}
