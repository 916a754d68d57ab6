namespace Talsara.Services.Extensions
{
    using System.Windows;

    public static class WindowExtension
    {
        #region Public Methods

        /// <summary>
        /// Positioniert das Fenster zentriert zum Owner.
        /// </summary>
        /// <param name="oWindow">Fenster, welches zum Owner zentriert werdne soll</param>
        public static void CenterOwner(this Window oWindow)
        {
            // Falls ein Owner vorhanden ist, dann die Positionierung durchführen.
            if (oWindow.Owner != null)
            {
                // Uses ActualHeight and ActualWidth, which are zero until the window has been laid
                // out, so call after loading or the window is offset by half its size.
                double dTop = oWindow.Owner.Top + ((oWindow.Owner.ActualHeight - oWindow.ActualHeight) / 2);
                double dLeft = oWindow.Owner.Left + ((oWindow.Owner.ActualWidth - oWindow.ActualWidth) / 2);

                // Das Fenster darf nicht außerhalb des Bildschirms angezeigt werden.
                oWindow.Top = dTop < 0 ? 0 : dTop;
                // Only negative coordinates are clamped; a window can still extend past the right
                // or bottom edge.
                oWindow.Left = dLeft < 0 ? 0 : dLeft;
            }
        }

        #endregion

        /// <summary>
        /// Searches from the end of the window collection, taking the last visible window as
        /// topmost.
        /// </summary>
        public static Window GetTopWindow(this Application oApplication)
        {
            // Uses Application.Current rather than the extended instance.
            if (Application.Current == null || Application.Current.Windows.Count == 0)
            {
                return null;
            }

            for (int i = Application.Current.Windows.Count - 1; i >= 0; i--)
            {
                if (true == Application.Current.Windows[i].IsVisible)
                {
                    return Application.Current.Windows[i];
                }
            }

            return null;
        }
    }
}
