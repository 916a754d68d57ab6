/*
 * A WPF user control that exposes a Mode dependency property, whose value lives in the property
 * system so bindings and styles can set it.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace SharedElements
{
    public partial class SplitButton : UserControl
    {
        /// <summary>
        /// The static initializer runs in the class's static constructor, so the reflected
        /// declaring type makes SplitButton the property's owner.
        /// </summary>
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(SplitButtonMode), MethodInfo.GetCurrentMethod().DeclaringType);

        public SplitButton()
        {
            InitializeComponent();
        }

        public SplitButtonMode Mode
        {
            get { return (SplitButtonMode)this.GetValue(ModeProperty); }
            set { this.SetValue(ModeProperty, value); }
        }
    }
}
