/*
 * Carries a proposed nullable double to event handlers; NewValue is fixed at construction, while
 * Cancel starts false and a handler can set it to reject the value.
 */
using System;

namespace Talsara.Controls.EventArguments
{
    public class ValueEventArgs: EventArgs
    {
        private bool m_bCancel = false;
        private double? m_dValue;

        public ValueEventArgs(double? dValue)
            : base()
        {
            m_dValue = dValue;
        }

        public double? NewValue
        {
            get
            {
                return m_dValue;
            }
        }

        public bool Cancel
        {
            get
            {
                return m_bCancel;
            }
            set
            {
                m_bCancel = value;
            }
        }
    }
}
