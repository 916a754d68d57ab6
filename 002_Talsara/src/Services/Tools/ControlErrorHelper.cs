/*
 * Marks a Control or Border as invalid by using the message as its tooltip and drawing a red
 * border. Marks it as valid by clearing the tooltip and the local border values.
 * SetValidationState picks one of these by the given state and returns that state, so the call can
 * sit directly inside a condition.
 */
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System;

namespace Talsara.Services.Tools
{
    public static class ControlErrorHelper
    {
        public static void SetControlCorrect(this Control oControl)
        {
            oControl.ToolTip = null;
            // ClearValue removes only the local value, so the brush and thickness from the style
            // or default take effect again.
            oControl.ClearValue(Control.BorderBrushProperty);
            oControl.ClearValue(Control.BorderThicknessProperty);
        }

        public static void SetControlWrong(this Control oControl, string strMessage)
        {
            oControl.ToolTip = strMessage;
            oControl.BorderBrush = Brushes.Red;
            oControl.BorderThickness = new Thickness(1);            
        }

        public static bool SetValidationState(this Control oControl, bool bState, string strWrongMessage)
        {
            if (bState)
            {
                oControl.SetControlCorrect();
            }
            else
            {
                oControl.SetControlWrong(strWrongMessage);
            }

            return bState;
        }

        /// <summary>
        /// Unlike the Control variant, the Border variants touch only the brush and leave
        /// BorderThickness as it is.
        /// </summary>
        public static void SetControlCorrect(this Border oBorder)
        {
            oBorder.ToolTip = null;
            oBorder.ClearValue(Border.BorderBrushProperty);
        }

        public static void SetControlWrong(this Border oBorder, string strMessage)
        {
            oBorder.ToolTip = strMessage;
            oBorder.BorderBrush = Brushes.Red;
        }

        public static bool SetValidationState(this Border oBorder, bool bState, string strWrongMessage)
        {
            if (bState)
            {
                oBorder.SetControlCorrect();
            }
            else
            {
                oBorder.SetControlWrong(strWrongMessage);
            }

            return bState;
        }

        /// <summary>
        /// Dispatches on the runtime type. Any UIElement that is neither a Border nor a Control,
        /// such as a TextBlock, throws ArgumentException.
        /// </summary>
        public static bool SetValidationState(this UIElement oUIElement, bool bState, string strWrongMessage)
        {
            var oBorder = oUIElement as Border;
            if (oBorder != null)
            {
                return oBorder.SetValidationState(bState, strWrongMessage);
            }

            var oControl = oUIElement as Control; 
            if (oControl != null)
            {
                return oControl.SetValidationState(bState, strWrongMessage);
            }

            throw new ArgumentException("Das UIElement muss entweder vom Typ Control oder Border sein!", "oUIElement");
        }
    }
}
