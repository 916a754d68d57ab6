/*
 * Button carrying an image and a caption as dependency properties, so templates and bindings can
 * use them; Text defaults to an empty string while Image has no default and stays null until set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SharedElements {
	public class ImageButton : System.Windows.Controls.Button {

		public ImageSource Image {
			get {
				return (ImageSource)GetValue(ImageProperty);
			}
			set {
				SetValue(ImageProperty, value);
			}
		}

		/// <summary>
		/// The owner type is read by reflection from the static initializer, which resolves to
		/// ImageButton.
		/// </summary>
		public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image",
																								typeof(ImageSource),
																								System.Reflection.MethodBase.GetCurrentMethod().DeclaringType
																						);


		public string Text {
			get {
				return (string)GetValue(TextProperty);
			}
			set {
				SetValue(TextProperty, value);
			}
		}

		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
																								typeof(string),
																								System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
																								new UIPropertyMetadata(string.Empty)
																						);
	}
}
