/*
 * Extends the WPF ToggleButton with an Image dependency property that styles or templates can bind
 * to. The owner type is taken by reflection inside the static initializer, which resolves to
 * ToggleImageButton, and no default value is registered, so Image starts as null.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Reflection;

namespace SharedElements
{
    /// <summary>
    /// toggle image button
    /// </summary>
    public class ToggleImageButton : System.Windows.Controls.Primitives.ToggleButton
    {        
        /// <summary>
        /// image
        /// </summary>
        public System.Windows.Media.ImageSource Image
        {
            get
            {
                // WPF bindings and styles read and write the dependency property directly, so this
                // wrapper must only forward to GetValue and SetValue.
                return (System.Windows.Media.ImageSource)GetValue(ImageProperty);
            }
            set
            {
                SetValue(ImageProperty, value);
            }
        }

        /// <summary>
        /// image dependency property
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(System.Windows.Media.ImageSource), MethodBase.GetCurrentMethod().DeclaringType);
    }
}
