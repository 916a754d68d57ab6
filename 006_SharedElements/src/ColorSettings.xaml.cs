/*
 * A colour picker that builds a grid of 16×16 buttons, one for each colour from
 * ColorUtilities.GenerateHsvSpectrum, and tracks which button is selected. Clicking a button
 * highlights it, writes its brush to the SelectedColor dependency property and raises
 * ColorSelected. Setting SelectedColor from outside, for example through a binding, runs the
 * change callback. The callback highlights the button whose colour matches, or removes the
 * highlight when no button matches. Both paths unselect the previous button through
 * m_oSelectedButton before selecting a new one, so at most one button is highlighted at a time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;

namespace SharedElements
{
    public partial class ColorSettings : UserControl
    {
        #region member attributes

        #region Events

        /// <value>The color selected event.</value>
        public event EventHandler ColorSelected;

        #endregion

        #region property members

        /// <value>The selected color has been changed.</value>
        public static readonly DependencyProperty SelectedColorProperty =
                                            DependencyProperty.Register("SelectedColor", typeof(Brush), MethodBase.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(new PropertyChangedCallback(SelectedColorChanged)));

        #endregion

        /// <value>The selected color button.</value>
        private ColorValueButton m_oSelectedButton;

        #endregion

        #region methods

        #region constructors

        /// <returns>An initiated object.</returns>
        /// <summary>
        /// Instantiates the ColorSettings object and initializes all its components.
        /// </summary>
        public ColorSettings()
        {
            this.InitializeComponent();

            // One button for each colour of the HSV spectrum; the button's foreground is its colour.
            foreach (Color oColor in ColorUtilities.GenerateHsvSpectrum())
            {
                ColorValueButton oButton = new ColorValueButton();
                oButton.Width = 16;
                oButton.Height = 16;
                // A 16-unit button with a 1-unit margin on every side takes an 18-unit cell in the
                // grid.
                oButton.Margin = new Thickness(1);
                oButton.Foreground = new SolidColorBrush(oColor);
                // Foreground and Background share one brush. The selection lookup compares only
                // the Foreground colour.
                oButton.Background = oButton.Foreground;
                oButton.Click += this.ToggleButton_Clicked;
                this.m_oElementsGrid.Children.Add(oButton);
            }
        }

        #endregion
        
        #region private methods

        #region property imlementations

        public Brush SelectedColor
        {
            get
            {
                return (Brush)GetValue(SelectedColorProperty);
            }
            set
            {
                this.SetValue(SelectedColorProperty, value);
            }
        }

        private static void SelectedColorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // This also runs when ToggleButton_Clicked sets SelectedColor. The loop then finds the
            // clicked button again, unselects it and selects it again, with no visible change.
            var m = sender as ColorSettings;
            m.OnSelectedColorChanged(e.NewValue as SolidColorBrush);
        }

        /// <summary>
        /// Scans the grid in child order and selects the first button whose colour equals the new
        /// brush's colour, so when two buttons share a colour the earlier one wins. A null or
        /// non-solid brush, or a colour with no matching button, clears the selection.
        /// </summary>
        public void OnSelectedColorChanged(SolidColorBrush oNewBrush)
        {
            if(oNewBrush != null)
            {
            
                foreach(object element in this.m_oElementsGrid.Children)
                {
                    ColorValueButton button = element as ColorValueButton;
                    if(button != null)
                    {
                        SolidColorBrush buttonBrush = button.Foreground as SolidColorBrush;
                        if(buttonBrush != null)
                        {
                            // Compares Color values rather than brush instances, so a brush
                            // created elsewhere with the same ARGB still matches.
                            if(buttonBrush.Color.Equals(oNewBrush.Color))
                            {
                                if(this.m_oSelectedButton != null)
                                {
                                    this.m_oSelectedButton.IsSelected = false;
                                }
                                this.m_oSelectedButton = button;
                                this.m_oSelectedButton.IsSelected = true;
                                return;
                            }
                        }
                    }
                }
            }
            
            // Reached when the new brush is null or not solid, or when no button has its colour.
            if(this.m_oSelectedButton != null)
            {
                this.m_oSelectedButton.IsSelected = false;
            }
            this.m_oSelectedButton = null;
        }

        #endregion

        /// <param name="sender">The sender element.</param>
        /// <param name="e">The event description.</param>
        /// <summary>
        /// Handles the color seleciton and calls the event.
        /// </summary>
        private void ToggleButton_Clicked(object sender, RoutedEventArgs e)
        {
            if (this.m_oSelectedButton != null)
            {
                this.m_oSelectedButton.IsSelected = false;
            }

            // Only ColorValueButton instances subscribe to this handler, so the cast finds a
            // button.
            this.m_oSelectedButton = sender as ColorValueButton;
            this.m_oSelectedButton.IsSelected = true;
            // Setting the property runs SelectedColorChanged first, so handlers of ColorSelected
            // already see the new SelectedColor.
            this.SelectedColor = this.m_oSelectedButton.Foreground as SolidColorBrush;

            if (this.ColorSelected != null)
            {
                this.ColorSelected(this, new EventArgs());
            }
        }

        /// <summary>
        /// Removes the highlight but leaves SelectedColor unchanged. The display and the property
        /// can disagree until the property changes again.
        /// </summary>
        internal void DisplayNoColor()
        {
            if (this.m_oSelectedButton != null)
            {
                this.m_oSelectedButton.IsSelected = false;
                this.m_oSelectedButton = null;
            }
        }
        #endregion
        #endregion
    }
}
