/*
 * Combines bool and Visibility inputs with a logical AND, counting Visible as true and ignoring
 * values of any other type. A parameter that parses as true negates the result. The result is
 * returned as Visibility, with Collapsed for false, when the binding target wants a Visibility,
 * and as a bool otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
  public class BooleanANDRelation : IMultiValueConverter
  {
    #region IMultiValueConverter Members

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (values.Length > 0)
      {
        bool bResult = true;
        System.Collections.Generic.List<bool> bools = new System.Collections.Generic.List<bool>();
        foreach (object item in values)
        {
          if (item is bool)
            bools.Add((bool)item);
          if (item is Visibility)
            bools.Add((Visibility)item == Visibility.Visible);
        }

        // With no bool or Visibility among the values the result stays true, so an array of unset
        // values yields true, or false when negated.
        foreach (bool item in bools)
        {
          bResult = bResult & item;
        }

        bool bCheck;
        if (parameter != null && bool.TryParse(parameter.ToString(), out bCheck))
        {
          if (bCheck)
            bResult = !bResult;
        }

        if (targetType == typeof(Visibility))
          return bResult ? Visibility.Visible : Visibility.Collapsed;
        else
          return bResult;
      }
      // An empty array leaves the target untouched.
      return Binding.DoNothing;
    }
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
    #endregion
  }
}
