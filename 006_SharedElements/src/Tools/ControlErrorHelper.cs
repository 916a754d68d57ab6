/*
 * Switches a WPF control between an error look, with a message tooltip and a thin red border, and
 * its normal look.
 */
using System.Windows;
using System.Windows.Media;

namespace SharedElements.Tools
{
    public class ControlErrorHelper
    {
        /// <summary>
        /// ClearValue removes the local border values, so the style or default border applies
        /// again.
        /// </summary>
        public static void SetControlCorrect(System.Windows.Controls.Control oControl)
        {
            oControl.ToolTip = null;
            oControl.ClearValue(System.Windows.Controls.Control.BorderBrushProperty);
            oControl.ClearValue(System.Windows.Controls.Control.BorderThicknessProperty);
        }

        /// <summary>
        /// This sets local values, which override any styled border until SetControlCorrect clears
        /// them.
        /// </summary>
        public static void SetControlWrong(System.Windows.Controls.Control oControl, string strMessage)
        {
            oControl.ToolTip = strMessage;
            oControl.BorderBrush = Brushes.Red;
            oControl.BorderThickness = new Thickness(1);
        }
    }
}
