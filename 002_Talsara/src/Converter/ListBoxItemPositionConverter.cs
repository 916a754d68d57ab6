/*
 * Tells whether the bound ListBoxItem is the first or the last container of its ListBox and
 * answers with the configurable IsTrueResult or IsFalseResult. The converter parameter names the
 * position to test. Any input it cannot resolve falls through to IsFalseResult.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Talsara.Services.Extensions;

namespace Talsara.Converter
{
    /// <summary>
    /// Prüft, ob ein <see cref="ListBoxItem"/> an erster oder letzter Position seiner <see cref="ListBox"/> steht.
    /// Als Parameter wird die zu prüfende Position ("First" oder "Last") übergeben.
    /// </summary>
    public sealed class ListBoxItemPositionConverter : IValueConverter
    {
        /// <summary>
        /// The converter parameter must spell one of these names exactly.
        /// </summary>
        public enum PositionEnum { First, Last }

        /// <summary>
        /// Both results stay null until they are set, for example in XAML.
        /// </summary>
        private object m_oIsTrueResult;
        private object m_oIsFalseResult;

        #region IValueConverter Member

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ListBoxItem oListItem = value as ListBoxItem;
            // Enum.IsDefined compares names case-sensitively, so a parameter of "first" or "0"
            // returns IsFalseResult.
            if (parameter != null && oListItem != null && Enum.IsDefined(typeof(PositionEnum), parameter.ToString()))
            {
                PositionEnum pPosEnum = (PositionEnum)Enum.Parse(typeof(PositionEnum), parameter.ToString());
                // Looks for the enclosing ListBox with GetParent. Without one, no index can be
                // computed and the false result is returned.
                ListBox oListBox = oListItem.GetParent(typeof(ListBox)) as ListBox;
                if (oListBox != null)
                {
                    // IndexFromContainer returns -1 for an element that is not a container of this
                    // ListBox.
                    int iPosition = oListBox.ItemContainerGenerator.IndexFromContainer(oListItem);
                    if (pPosEnum == PositionEnum.First && iPosition == 0)
                    {
                        return m_oIsTrueResult;
                    }
                    // With 4 items, only index 3 matches Last.
                    if (pPosEnum == PositionEnum.Last && iPosition == oListBox.Items.Count - 1)
                    {
                        return m_oIsTrueResult;
                    }
                }
            }
            return m_oIsFalseResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
        #endregion

        public object IsTrueResult 
        { 
            get { return m_oIsTrueResult; } 
            set { m_oIsTrueResult = value;} 
        }

        public object IsFalseResult 
        { 
            get { return m_oIsFalseResult; } 
            set { m_oIsFalseResult = value; } 
        }
    }
}
