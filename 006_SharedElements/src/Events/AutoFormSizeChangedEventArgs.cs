using System;
using System.Windows;

namespace SharedElements.Events
{
    /// <summary>
    /// Ereignis für die Änderung eines AutoForms.
    /// </summary>
    public class AutoFormSizeChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Erstellt eine Instanz von 'AutoFormSizeChangedEventArgs'.
        /// </summary>
        /// <param name="oEvent">Das zugehörige Ereignis.</param>
        /// <param name="dRatio">Das Verhältnis.</param>
        /// <param name="dHorizontalChange">Die horizontale Änderung.</param>
        /// <param name="dVerticalChange">Die vertikale Änderung.</param>
        public AutoFormSizeChangedEventArgs(RoutedEvent oEvent, double? dRatio,
            double? dHorizontalChange, double? dVerticalChange)
            :
            base(oEvent)
        {
            // All three values are nullable; null leaves that aspect of the change unset for
            // handlers.
            m_dRatio = dRatio;
            m_dHorizontalChange = dHorizontalChange;
            m_dVerticalChange = dVerticalChange;
        }
        
        #region m_dRatio
        /// <summary>
        /// Carries the ratio passed by whoever raised the event, unchanged.
        /// </summary>
        private System.Nullable<double> m_dRatio;
        /// <summary>
        /// Das Verhältnis.
        /// </summary>
        public System.Nullable<double> Ratio
        {
            // Read-only after construction, so every handler along the route sees the same values.
            get { return m_dRatio; }
        }
        #endregion m_dRatio
        
        #region m_dHorizontalChange
        /// <summary>
        /// The horizontal change exactly as the raiser passed it.
        /// </summary>
        private System.Nullable<double> m_dHorizontalChange;
        /// <summary>
        /// Die horizontale Änderung.
        /// </summary>
        public Nullable<double> HorizontalChange
        {
            get { return m_dHorizontalChange; }
        }
        #endregion m_dHorizontalChange
        
        #region m_dVerticalChange
        /// <summary>
        /// The vertical change exactly as the raiser passed it.
        /// </summary>
        private System.Nullable<double> m_dVerticalChange;
        /// <summary>
        /// Die vertikale Änderung.
        /// </summary>
        public Nullable<double> VerticalChange
        {
            get { return m_dVerticalChange; }
        }
        #endregion m_dVerticalChange
    }
}
