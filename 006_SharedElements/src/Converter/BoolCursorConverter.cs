/*
 * Binding converter that turns a boolean into a cursor. False or null gives the arrow, and true
 * gives the cursor named by the parameter, or the hand when there is no parameter. ConvertBack
 * leaves the source untouched.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace SharedElements.Converter
{
	[ValueConversion (typeof (bool), typeof (Cursor))]
	public sealed class BoolCursorConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
		    var cursor = Cursors.Arrow;

			if (value != null)
			{
				var boolValue = System.Convert.ToBoolean (value, CultureInfo.InvariantCulture);
				if (boolValue)
				{
					var converter = new CursorConverter ();

					// A parameter such as "Wait" is parsed by CursorConverter into the matching
					// cursor. An empty parameter string keeps the arrow even when the value is
					// true.
					if (parameter != null)
					{
						var parameterString = System.Convert.ToString (parameter, CultureInfo.InvariantCulture);
						if (!String.IsNullOrEmpty (parameterString))
						{
							object cursorValue = converter.ConvertFromString (parameterString);
							cursor = cursorValue as Cursor;
						}
					}
					else
						cursor = Cursors.Hand;
				}
			}

		    return cursor;
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Binding.DoNothing;
		}

		#endregion
	}
}
