using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;

namespace SharedElements.Tools
{
    /// <summary>
    /// Methoden nützlich bei der Arbeit mit WPF
    /// </summary>
    public sealed class WPFServices
    {
        #region Declarations

        /// <summary>
        /// All members are static, so no instance is ever needed.
        /// </summary>
        private WPFServices()
        {
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(WPFServices));   
 
        public delegate void StoryboardDelegate(ContentControl oControl, String strStoryboard);


        #endregion Declarations

        #region Methods

        /// <summary>
        /// Spielt das Storyboard über den Namen ab.
        /// </summary>
        /// <param name="oWPFControl"></param>
        /// <param name="strStoryboard"></param>
        public static void PlayStoryboard(FrameworkElement oWPFControl, String strStoryboard)
        {
            // TryFindResource searches this element and its ancestors. A missing key or a resource
            // of another type is silently skipped.
            Storyboard oStoryboard = oWPFControl.TryFindResource(strStoryboard) as Storyboard;
            // Passing the control lets the storyboard's TargetName references resolve in its
            // namescope.
            if (oStoryboard != null) oStoryboard.Begin(oWPFControl);
        }

        /// <summary>
        /// Gibt das Storyboard über den Namen zurück.
        /// </summary>
        /// <param name="oWPFControl"></param>
        /// <param name="strStoryboard"></param>
        public static Storyboard GetStoryboard(FrameworkElement oWPFControl, String strStoryboard)
        {
            try
            {
                return oWPFControl.TryFindResource(strStoryboard) as Storyboard;
            }
            catch(ResourceReferenceKeyNotFoundException e)
            {
                log.Fatal("Das angegebene Storyboard '" + strStoryboard + "' konnte nicht gefunden werden!!!", e);
            }
            // Callers must handle null when the key is absent or not a Storyboard.
            return null;
        }              
        #endregion Methods
    }
}
