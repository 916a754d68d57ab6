using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;

namespace Talsara.Converter
{
    public class GetItemIndexConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[0] must be the ItemsControl and values[1] its item container; if values[0] is not
        /// an ItemsControl, DependencyProperty.UnsetValue is returned.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            //Der erste Parameter hat die Aufnstellung der Menüelemente (ItemsControl)
            //Der zweite Parameter hat die Position der eigenen ListBoxItem im ItemsControl
            if (values.Length == 2)
            {
                ItemsControl oItemsControl = values[0] as ItemsControl;
                if (oItemsControl == null)
                    return DependencyProperty.UnsetValue;
                DependencyObject oContainer = values[1] as DependencyObject;
                // Yields -1 when the container does not belong to the control; the offset is then
                // added to -1.
                int index = oItemsControl.ItemContainerGenerator.IndexFromContainer(oContainer);
                int iParam;
                // An integer parameter shifts the index, for example 1 turns a zero-based 2 into
                // 3.
                if (parameter != null && int.TryParse(parameter.ToString(), out iParam))
                {
                    index = index + iParam;
                }
                return System.Convert.ChangeType(index, targetType);
            }
            throw new ArgumentException("Es müssen zwei Werte angegeben werden: 1. ListBox, 2.ListBoxItem");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
