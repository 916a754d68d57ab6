/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace SharedElements.MathControls
{
    /// <summary>
    /// Interaction logic for BracketsControl.xaml
    /// </summary>
    public partial class BracketsControl : UserControl
    {
        public BracketsControl()
        {
            InitializeComponent();
        }
    }
}
