/*
 * Builds a split toggle button whose face shows one selected ToggleButton from a collection and,
 * when more than one of them is visible, adds a corner triangle and a popup for picking another.
 * Changes to the collection hook each new button's Checked event, reset the selection to the first
 * item and recount the visible buttons. Each such change rebuilds the whole control template in
 * code: GenerateControlTemplate creates fresh element factories, DisplaySelectedButton binds the
 * selected button into them, SetPopupContent fills the popup, and only then is Template assigned.
 * The checked state is mirrored both ways between this control and the selected button, and popup
 * entries map back to their source buttons through generated names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace SharedElements
{
    public class ToggleImageSplitButton : ToggleButton
    {
        // "Prop" + "dp" is the convention for naming dependency properties
        // See http://msdn.microsoft.com/en-us/library/system.windows.dependencyproperty.aspx

        public static readonly DependencyProperty PopupIsOpenProperty =
                     DependencyProperty.Register("IsPopupOpen", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(false));
        public static readonly DependencyProperty PopupBackgroundProperty =
                     DependencyProperty.Register("PopupBackground", typeof(Brush), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty PopupBorderBrushProperty =
                     DependencyProperty.Register("PopupBorderBrush", typeof(Brush), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Brushes.Black));
        /// <summary>
        /// Fill of the triangle that opens the popup; CornerBorderBrush below is its outline.
        /// </summary>
        public static readonly DependencyProperty CornerBackgroundProperty =
                     DependencyProperty.Register("CornerBackground", typeof(Brush), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Brushes.DimGray));
        public static readonly DependencyProperty CornerBorderBrushProperty =
                     DependencyProperty.Register("CornerBorderBrush", typeof(Brush), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Brushes.Black));
        /// <summary>
        /// Read by the popup through a two-way binding rather than a TemplateBinding, so the popup
        /// can also write it back.
        /// </summary>
        public static readonly DependencyProperty PopupPlacementProperty =
                     DependencyProperty.Register("PopupPlacement", typeof(PlacementMode), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(PlacementMode.Right));

        /// <summary>
        /// Kept in step with this control's IsChecked through m_oSelectedButton_Checked/Unchecked
        /// and OnChecked/OnUnchecked.
        /// </summary>
        private ToggleButton m_oSelectedButton = null;
        private ObservableCollection<ToggleButton> m_oToggleButtons = new ObservableCollection<ToggleButton>();
        /// <summary>
        /// These factories are replaced on every GenerateControlTemplate call and always refer to
        /// the most recently built template; DisplaySelectedButton and SetPopupContent write into
        /// them.
        /// </summary>
        private FrameworkElementFactory m_oBackgroundRect;
        private FrameworkElementFactory m_oStateRect;
        private FrameworkElementFactory m_oContentPresenter;
        private FrameworkElementFactory m_oImage;
        private FrameworkElementFactory m_oPath;
        private FrameworkElementFactory m_oPopup;
        private FrameworkElementFactory m_oPopupBorder;
        private FrameworkElementFactory m_oPopupStackPanel;
        /// <summary>
        /// Set only by CheckVisibleButtonsCount and read when building the template, the popup and
        /// the right-click handler; a value above 1 is what adds the triangle and popup.
        /// </summary>
        private int m_iVisibleCount; // number of visible toggle buttons
        /// <summary>
        /// Maps each generated popup entry name, such as "PopupButton_1", to the collection button
        /// it stands for; rebuilt on every SetPopupContent call that has something to show.
        /// </summary>
        private Dictionary<string, ToggleButton> m_oPopupButtons = new Dictionary<string, ToggleButton>();
        private bool m_bLock; // prevent re-entry of the setter for SelectedButton

        public ToggleImageSplitButton()
        {
            // Default padding of 4 on every side insets the content and the image. The opaque gray
            // Foreground is the fill of the highlight rectangle that the mouse-over and checked
            // triggers fade in.
            SetValue(PaddingProperty, new Thickness(4, 4, 4, 4));
            SetValue(ForegroundProperty, new SolidColorBrush(Color.FromArgb(255, 170, 170, 170)));
            // The template is first assigned only when the collection changes (or
            // SelectedButton/CheckVisibleButtonsCount is called), so an empty control has no
            // generated visuals yet.
            m_oToggleButtons.CollectionChanged += new NotifyCollectionChangedEventHandler(m_oToggleButtons_CollectionChanged);
        }

        private void PopupStartIconClicked(object sender, RoutedEventArgs e)
        {
            IsPopupOpen = true;
            // Marking the click handled stops it bubbling further up from the corner button.
            e.Handled = true;
        }

        private void BackgroundMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A right-click opens the popup only when there is something to choose from, that is,
            // two or more visible buttons; the event is marked handled either way.
            if (m_iVisibleCount > 1 && e.ChangedButton == System.Windows.Input.MouseButton.Right)
            {
                IsPopupOpen = true;
            }
            e.Handled = true;
        }

        private void PopupIconClick(object sender, RoutedEventArgs e)
        {
            ImageButton oSender = sender as ImageButton;
            ToggleButton oSelected;
            // The sender's Name is one of the generated "PopupButton_N" names, so the lookup finds
            // the collection button this entry was built for; other senders are ignored.
            if (oSender != null && m_oPopupButtons.TryGetValue(oSender.Name, out oSelected))
            {
                if (m_oSelectedButton != null)
                {
                    // this will occur only when the IsChecked property is set to
                    // true in XAML for a toggle button other than the default
                    // single button - causing the CheckedEvent to be handled twice
                    m_oSelectedButton.IsChecked = false;
                }
                SelectedButton = oSelected;
                bool? bWasChecked = IsChecked;
                // Because the setter has just subscribed the new button, checking it here runs
                // m_oSelectedButton_Checked, which sets this control's IsChecked too.
                m_oSelectedButton.IsChecked = true;
                IsPopupOpen = false;

                // In the event that the control button was already enabled/checked (not disabled)
                // before the option was checked, manually call RaiseEvent to raise the Checked event, so that the developer
                // can launch the selected option/command.
                if (bWasChecked == true)
                {
                    // IsChecked is already true here, so setting it again would raise no event;
                    // the Checked event is raised by hand instead.
                    RaiseEvent(new RoutedEventArgs(CheckedEvent));
                }
                else
                {
                    // When the control button is currently disabled, toggle it on
                    IsChecked = true;
                    // setting IsChecked raises the Checked event itself
                }
            }
        }

        public bool IsPopupOpen
        {
            get { return (bool)GetValue(PopupIsOpenProperty); }
            set { SetValue(PopupIsOpenProperty, value); }
        }

        public Brush PopupBackground
        {
            get { return (Brush)GetValue(PopupBackgroundProperty); }
            set { SetValue(PopupBackgroundProperty, value); }
        }

        public Brush PopupBorderBrush
        {
            get { return (Brush)GetValue(PopupBorderBrushProperty); }
            set { SetValue(PopupBorderBrushProperty, value); }
        }

        public Brush CornerBackground
        {
            get { return (Brush)GetValue(CornerBackgroundProperty); }
            set { SetValue(CornerBackgroundProperty, value); }
        }

        public Brush CornerBorderBrush
        {
            get { return (Brush)GetValue(CornerBorderBrushProperty); }
            set { SetValue(CornerBorderBrushProperty, value); }
        }

        public PlacementMode PopupPlacement
        {
            get { return (PlacementMode)GetValue(PopupPlacementProperty); }
            set { SetValue(PopupPlacementProperty, value); }
        }

        public ObservableCollection<ToggleButton> ToggleButtons
        {
            get
            {
                return m_oToggleButtons;
            }
            set
            {
                // Detaching from the old collection keeps it from driving this control after it
                // has been replaced. Buttons already inside the new collection get no Checked
                // handler here; only later additions do.
                if (m_oToggleButtons != null) { m_oToggleButtons.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oToggleButtons_CollectionChanged); }
                m_oToggleButtons = value;
                if (m_oToggleButtons != null) { m_oToggleButtons.CollectionChanged += new NotifyCollectionChangedEventHandler(m_oToggleButtons_CollectionChanged); }
            }
        }

        /// <summary>
        /// Removed buttons lose the Checked hook before anything else, so a button no longer in the
        /// collection cannot take over the selection.
        /// </summary>
        void m_oToggleButtons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ToggleButton oTB in e.OldItems)
                {
                    oTB.Checked -= new RoutedEventHandler(oNewButton_Checked);
                }
            }
            if (ToggleButtons != null && ToggleButtons.Count > 0)
            {
                if (e.NewItems != null)
                {
                    foreach (ToggleButton oTB in e.NewItems)
                    {
                        oTB.Checked += new RoutedEventHandler(oNewButton_Checked);
                    }
                }
                // Every change that leaves items in the collection, including removals and moves,
                // resets the selection to the first item, whatever was selected before. On an
                // empty collection the previous selection stays.
                SelectedButton = ToggleButtons[0];
            }
            CheckVisibleButtonsCount();
        }

        // when a ToggleButton's visibility changes we need to update the number of visible buttons
        public void CheckVisibleButtonsCount()
        {
            m_iVisibleCount = 0;
            ToggleButton oFirstVisibleButton = null;
            foreach(ToggleButton oButton in ToggleButtons)
            {
                if (oButton.Visibility == System.Windows.Visibility.Visible)
                {
                    m_iVisibleCount++;
                    if (oFirstVisibleButton == null)
                    {
                        oFirstVisibleButton = oButton;
                    }
                }
            }

            // collapsed when there are no visible buttons, and no popup items
            if (m_iVisibleCount == 0)
            {
                // With no visible button the whole control collapses.
                Visibility = Visibility.Collapsed;
            }
            else
            {
                // if that changes which toggle buttons are visible, we need to reset the selected button
                if (!ReferenceEquals(SelectedButton, null) && 
                    SelectedButton.Visibility == System.Windows.Visibility.Collapsed &&
                    !ReferenceEquals(SelectedButton, oFirstVisibleButton))
                {
                    // Only a Collapsed selection is replaced, not a Hidden one. Example: A
                    // collapsed, B and C visible, A selected: the count is 2 and the selection
                    // moves to B. This assignment rebuilds the template itself, and the lines
                    // below rebuild it once more with the new count.
                    SelectedButton = oFirstVisibleButton;
                }
                Visibility = Visibility.Visible;
            }

            // update everything else
            ControlTemplate oNewTemplate = GenerateControlTemplate();
            DisplaySelectedButton();
            SetPopupContent();
            Template = oNewTemplate; // set template last so visual tree is complete when template is applied
        }

        public ToggleButton SelectedButton
        {
            get
            {
                return m_oSelectedButton;
            }
            set
            {
                // Assignments made while an update is running are dropped, not queued.
                if (!m_bLock)
                {
                    m_bLock = true;
                    // reset toggle state of previous button
                    if (m_oSelectedButton != null)
                    {
                        // reset the toggle button bindings
                        m_oSelectedButton.Checked -= m_oSelectedButton_Checked;
                        // The handlers come off before the old button is unchecked; otherwise
                        // m_oSelectedButton_Unchecked would turn this control off as a side effect
                        // of changing the selection.
                        m_oSelectedButton.Unchecked -= m_oSelectedButton_Unchecked;
                        m_oSelectedButton.IsChecked = false;
                    }
                    // A factory cannot be changed once its template is sealed by use, so each
                    // update builds a new template and fills the new factories before assigning
                    // it. GenerateControlTemplate reads m_iVisibleCount, so the popup part depends
                    // on the last count, not on the new selection.
                    ControlTemplate oNewTemplate = GenerateControlTemplate();
                    // set new toggle button
                    m_oSelectedButton = value;
                    DisplaySelectedButton();
                    SetPopupContent();
                    Template = oNewTemplate; // set template last so visual tree is complete when template is applied
                    if (m_oSelectedButton != null)
                    {
                        // Subscribed only after all the work above, so the rebuild itself never
                        // feeds back into IsChecked.
                        m_oSelectedButton.Checked += m_oSelectedButton_Checked;
                        m_oSelectedButton.Unchecked += m_oSelectedButton_Unchecked;
                    }
                    m_bLock = false;
                }
            }
        }

        /// <summary>
        /// Both calls write into factories from the most recent GenerateControlTemplate call, so
        /// that must have run first.
        /// </summary>
        private void DisplayButtonContents()
        {
            DisplaySelectedButton();
            SetPopupContent();
        }

        /// <summary>
        /// Binds the template's face to the selected button rather than copying values, so later
        /// changes to its ToolTip or Content show up without a rebuild.
        /// </summary>
        private void DisplaySelectedButton()
        {
            ToggleButton oButton = m_oSelectedButton;
            Binding oTooltip = new Binding("ToolTip");
            oTooltip.Source = oButton;
            SetBinding(ToolTipProperty, oTooltip);
            Binding oContentBinding = new Binding("Content");
            oContentBinding.Source = m_oSelectedButton;
            Binding oImageBinding = null;
            if (oButton != null)
            {
                // Content.Source resolves only when the selected button's Content has a Source
                // property, such as an Image; otherwise the binding fails without an exception and
                // the image element stays empty. When no button is selected, the image factory
                // gets no binding at all.
                oImageBinding = new Binding("Content.Source");
                oImageBinding.Source = oButton;
            }
            if (oContentBinding != null)
            {
                m_oContentPresenter.SetBinding(ContentPresenter.ContentProperty, oContentBinding);
            }
            if (oImageBinding != null)
            {
                m_oImage.SetBinding(Image.SourceProperty, oImageBinding);
            }
        }

        private ControlTemplate GenerateControlTemplate()
        {
            // create template
            ControlTemplate oTemplate = new ControlTemplate(typeof(ToggleImageSplitButton));

            // create main panel visual tree
            oTemplate.VisualTree = new FrameworkElementFactory(typeof(Grid));
            oTemplate.VisualTree.Name = "m_oMainGrid";
            // A non-null brush makes the whole grid hit-testable, so BackgroundMouseUp fires
            // anywhere over the control; an alpha of 1 keeps it practically invisible.
            oTemplate.VisualTree.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Color.FromArgb(1, 0, 0, 0)));
            // Grid children are drawn in the order they are appended: background, highlight,
            // content, image, then the triangle and popup on top.
            oTemplate.VisualTree.AddHandler(UIElement.MouseUpEvent, new System.Windows.Input.MouseButtonEventHandler(this.BackgroundMouseUp));            

            // create background member of visual tree
            m_oBackgroundRect = new FrameworkElementFactory(typeof(Rectangle));
            m_oBackgroundRect.SetValue(Shape.FillProperty, new TemplateBindingExtension(ToggleImageSplitButton.BackgroundProperty));
            m_oBackgroundRect.SetValue(Shape.StrokeThicknessProperty, new TemplateBindingExtension(ToggleImageSplitButton.BorderThicknessProperty));
            m_oBackgroundRect.SetValue(Shape.StrokeProperty, new TemplateBindingExtension(ToggleImageSplitButton.BorderBrushProperty));
            m_oBackgroundRect.SetValue(Rectangle.RadiusXProperty, 5.0);
            m_oBackgroundRect.SetValue(Rectangle.RadiusYProperty, 5.0);
            // The decorative children are excluded from hit testing so mouse input lands on the
            // grid and this control.
            m_oBackgroundRect.SetValue(UIElement.IsHitTestVisibleProperty, false);
            oTemplate.VisualTree.AppendChild(m_oBackgroundRect);

            // set up rectangle for highlight/selection
            m_oStateRect = new FrameworkElementFactory(typeof(Rectangle));
            m_oStateRect.SetValue(Shape.FillProperty, new TemplateBindingExtension(ToggleImageSplitButton.ForegroundProperty));
            m_oStateRect.SetValue(Shape.StrokeThicknessProperty, new TemplateBindingExtension(ToggleImageSplitButton.BorderThicknessProperty));
            m_oStateRect.SetValue(Shape.StrokeProperty, new TemplateBindingExtension(ToggleImageSplitButton.BorderBrushProperty));
            // Starts invisible; the triggers below raise its opacity on hover or when checked.
            m_oStateRect.SetValue(OpacityProperty, 0.0);
            m_oStateRect.SetValue(Rectangle.RadiusXProperty, 5.0);
            m_oStateRect.SetValue(Rectangle.RadiusYProperty, 5.0);
            m_oStateRect.SetValue(UIElement.IsHitTestVisibleProperty, false);
            // The name lets the trigger setters below target this rectangle.
            m_oStateRect.Name = "m_oStateRect";
            oTemplate.VisualTree.AppendChild(m_oStateRect);

            // set up content of button
            m_oContentPresenter = new FrameworkElementFactory(typeof(ContentPresenter));
            m_oContentPresenter.SetValue(FrameworkElement.MarginProperty, new TemplateBindingExtension(Control.PaddingProperty));
            m_oContentPresenter.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            m_oContentPresenter.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            m_oContentPresenter.SetValue(UIElement.IsHitTestVisibleProperty, false);
            oTemplate.VisualTree.AppendChild(m_oContentPresenter);

            // set up image of button
            m_oImage = new FrameworkElementFactory(typeof(Image));
            m_oImage.SetValue(FrameworkElement.MarginProperty, new TemplateBindingExtension(Control.PaddingProperty));
            m_oImage.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            m_oImage.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            m_oImage.SetValue(UIElement.IsHitTestVisibleProperty, false);
            oTemplate.VisualTree.AppendChild(m_oImage);

            // when multiple buttons, append popup icon to visual tree
            if (m_iVisibleCount > 1)
            {
                m_oPath = PopupStartIcon();
                oTemplate.VisualTree.AppendChild(m_oPath);

                m_oPopup = new FrameworkElementFactory(typeof(Popup));
                Binding oPopupPlacement = new Binding("PopupPlacement");
                oPopupPlacement.Source = this;
                oPopupPlacement.Mode = BindingMode.TwoWay;
                oPopupPlacement.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                m_oPopup.SetBinding(Popup.PlacementProperty, oPopupPlacement);
                // StaysOpen false closes the popup on a click outside it, and the two-way IsOpen
                // binding writes that false back into IsPopupOpen.
                m_oPopup.SetValue(Popup.StaysOpenProperty, false);
                m_oPopup.SetValue(Popup.AllowsTransparencyProperty, true);
                Binding oPopupOpen = new Binding("IsPopupOpen");
                oPopupOpen.Source = this;
                oPopupOpen.Mode = BindingMode.TwoWay;
                oPopupOpen.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                m_oPopup.SetBinding(Popup.IsOpenProperty, oPopupOpen);
                oTemplate.VisualTree.AppendChild(m_oPopup);

                m_oPopupBorder = new FrameworkElementFactory(typeof(Border));
                m_oPopupBorder.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(PopupBackgroundProperty));
                m_oPopupBorder.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(PopupBorderBrushProperty));
                m_oPopupBorder.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
                m_oPopupBorder.SetValue(Border.CornerRadiusProperty, new CornerRadius(5, 5, 5, 5));
                // A Popup holds a single child, so the border is that child and SetPopupContent
                // adds the stack panel of entries inside it.
                m_oPopup.AppendChild(m_oPopupBorder);
            }

            // create triggers to update bobject's appearance
            Trigger oMouseInTrigger = new Trigger();
            oMouseInTrigger.Property = UIElement.IsMouseOverProperty;
            oMouseInTrigger.Value = true;
            oMouseInTrigger.Setters.Add(new Setter(UIElement.OpacityProperty, 0.5, m_oStateRect.Name));
            oTemplate.Triggers.Add(oMouseInTrigger);

            // Added after the mouse-over trigger, and later triggers win when both apply: a
            // checked button under the mouse shows opacity 1.0, not 0.5.
            Trigger oCheckedTrigger = new Trigger();
            oCheckedTrigger.Property = ToggleButton.IsCheckedProperty;
            oCheckedTrigger.Value = true;
            oCheckedTrigger.Setters.Add(new Setter(UIElement.OpacityProperty, 1.0, m_oStateRect.Name));
            oTemplate.Triggers.Add(oCheckedTrigger);

            Trigger oDisbaledTrigger = new Trigger();
            oDisbaledTrigger.Property = UIElement.IsEnabledProperty;
            oDisbaledTrigger.Value = false;
            // Dims the whole grid, addressed by its name, when the control is disabled.
            oDisbaledTrigger.Setters.Add(new Setter(UIElement.OpacityProperty, 0.5, oTemplate.VisualTree.Name));
            oTemplate.Triggers.Add(oDisbaledTrigger);

            return oTemplate;            
        }

        /// <summary>
        /// Returns a Button factory whose own template is only a triangle, so the corner icon has
        /// no button chrome and clicking it opens the popup.
        /// </summary>
        private FrameworkElementFactory PopupStartIcon()
        {
            // set up the triangle icon for the start of the popup
            ControlTemplate oTemplate = new ControlTemplate(typeof(Button));
            oTemplate.VisualTree = new FrameworkElementFactory(typeof(Grid));
            // visual tree for button template
            PathGeometry oGeometry = new PathGeometry();
            PathFigure oFigure = new PathFigure();
            oFigure.IsClosed = true;
            // The closed figure runs (10,0) to (10,10) to (0,10): a right-angled 10 by 10 triangle
            // with its right angle at the bottom right, placed in the control's bottom-right
            // corner with a 3 pixel inset.
            oFigure.StartPoint = new System.Windows.Point(10, 0);
            oFigure.Segments = new PathSegmentCollection();
            oFigure.Segments.Add(new LineSegment(new System.Windows.Point(10, 10), true));
            oFigure.Segments.Add(new LineSegment(new System.Windows.Point(0, 10), true));
            oGeometry.Figures = new PathFigureCollection();
            oGeometry.Figures.Add(oFigure);
            FrameworkElementFactory oPath = new FrameworkElementFactory(typeof(Path));
            oPath.SetValue(Path.DataProperty, oGeometry);
            oPath.SetValue(Shape.FillProperty, new TemplateBindingExtension(CornerBackgroundProperty));
            oPath.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            oPath.SetValue(VerticalAlignmentProperty, VerticalAlignment.Bottom);
            oPath.SetValue(MarginProperty, new Thickness(0, 0, 3, 3));
            oPath.SetValue(Shape.StrokeProperty, new TemplateBindingExtension(CornerBorderBrushProperty));
            oTemplate.VisualTree.AppendChild(oPath);
            // button template
            FrameworkElementFactory oButton = new FrameworkElementFactory(typeof(Button));
            oButton.SetValue(Control.TemplateProperty, oTemplate);
            oButton.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.PopupStartIconClicked));
            return oButton;
        }

        private void SetPopupContent()
        {
            // Entries are built only when there are at least two visible buttons; otherwise
            // m_oPopupButtons keeps its previous contents.
            if (ToggleButtons != null && ToggleButtons.Count > 1 && m_iVisibleCount > 1)
            {
                m_oPopupStackPanel = new FrameworkElementFactory(typeof(StackPanel));
                m_oPopupStackPanel.SetValue(Panel.BackgroundProperty, null);
                m_oPopupButtons = new Dictionary<string, ToggleButton>();
                // Numbers are given only to visible buttons. Example: A visible, B collapsed, C
                // visible gives PopupButton_1 for A and PopupButton_2 for C.
                int iID = 1;
                foreach (ToggleButton oButton in ToggleButtons)
                {
                    if (oButton.Visibility == System.Windows.Visibility.Visible)
                    {
                        string sButtonName = @"PopupButton_" + iID.ToString();
                        iID++;
                        FrameworkElementFactory oPopupToggle = new FrameworkElementFactory(typeof(ImageButton));
                        // These TemplateBindings resolve against this control, because the entries
                        // live inside its template.
                        oPopupToggle.SetValue(Control.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
                        oPopupToggle.SetValue(Control.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));
                        oPopupToggle.SetValue(Control.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
                        oPopupToggle.SetValue(MarginProperty, new Thickness(1, 1, 1, 1));
                        oPopupToggle.SetValue(Control.PaddingProperty, new TemplateBindingExtension(Control.PaddingProperty));
                        oPopupToggle.SetValue(NameProperty, sButtonName);
                        oPopupToggle.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.PopupIconClick));
                        Binding oHeightBinding = new Binding("ActualHeight");
                        oHeightBinding.Source = this;
                        // Each entry is sized to this control's actual size, so the popup shows a
                        // column of same-size copies of the button.
                        oPopupToggle.SetBinding(HeightProperty, oHeightBinding);
                        Binding oWidthBinding = new Binding("ActualWidth");
                        oWidthBinding.Source = this;
                        oPopupToggle.SetBinding(WidthProperty, oWidthBinding);
                        Binding oTooltip = new Binding("ToolTip");
                        oTooltip.Source = oButton;
                        oPopupToggle.SetBinding(ToolTipProperty, oTooltip);
                        // A separate template per entry, built from this button, gives each entry
                        // its own content and image.
                        oPopupToggle.SetValue(Control.TemplateProperty, GetPopupButtonTemplate(oButton));
                        m_oPopupStackPanel.AppendChild(oPopupToggle);
                        m_oPopupButtons.Add(sButtonName, oButton);
                    }
                }
                m_oPopupBorder.AppendChild(m_oPopupStackPanel);
            }
        }

        /// <summary>
        /// Unlike the main template, this one copies Background, BorderBrush, BorderThickness,
        /// Foreground and Padding as they are at build time, so later changes to them show in the
        /// popup only after the next rebuild.
        /// </summary>
        private ControlTemplate GetPopupButtonTemplate(ToggleButton oButton)
        {
            ControlTemplate oTemplate = new ControlTemplate(typeof(ImageButton));
            oTemplate.VisualTree = new FrameworkElementFactory(typeof(Grid));
            oTemplate.VisualTree.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Color.FromArgb(1, 0, 0, 0)));
            FrameworkElementFactory oBackgroundRect = new FrameworkElementFactory(typeof(Rectangle));
            oBackgroundRect.SetValue(Shape.FillProperty, Background);
            // An outline is drawn only when all four sides are nonzero, using Left as one uniform
            // stroke. Example: Thickness(2,1,2,1) gives a stroke of 2 in BorderBrush;
            // Thickness(1,0,1,1) gives a thickness of 1 with no stroke brush, so no outline.
            if (BorderThickness.Bottom != 0 && BorderThickness.Left != 0 && BorderThickness.Right != 0 && BorderThickness.Top != 0)
            {
                oBackgroundRect.SetValue(Shape.StrokeThicknessProperty, BorderThickness.Left);
                oBackgroundRect.SetValue(Shape.StrokeProperty, BorderBrush);
            }
            else
            {
                oBackgroundRect.SetValue(Shape.StrokeThicknessProperty, (double)1);
                oBackgroundRect.SetValue(Shape.StrokeProperty, null);
            }
            oBackgroundRect.SetValue(Rectangle.RadiusXProperty, 5.0);
            oBackgroundRect.SetValue(Rectangle.RadiusYProperty, 5.0);
            oBackgroundRect.SetValue(UIElement.IsHitTestVisibleProperty, false);
            oTemplate.VisualTree.AppendChild(oBackgroundRect);

            FrameworkElementFactory oStateRect = new FrameworkElementFactory(typeof(Rectangle));
            oStateRect.SetValue(Shape.FillProperty, this.Foreground);
            oStateRect.SetValue(Shape.StrokeThicknessProperty, (double)0);
            oStateRect.SetValue(OpacityProperty, (double)0.0);
            oStateRect.SetValue(Rectangle.RadiusXProperty, 5.0);
            oStateRect.SetValue(Rectangle.RadiusYProperty, 5.0);
            oStateRect.SetValue(UIElement.IsHitTestVisibleProperty, false);
            oStateRect.Name = "oStateRect";
            oTemplate.VisualTree.AppendChild(oStateRect);

            FrameworkElementFactory oContentPres = new FrameworkElementFactory(typeof(ContentPresenter));
            oContentPres.SetValue(FrameworkElement.MarginProperty, Padding);
            oContentPres.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            oContentPres.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            oContentPres.SetValue(UIElement.IsHitTestVisibleProperty, false);
            Binding oContentBinding = new Binding("Content");
            oContentBinding.Source = oButton;
            oContentPres.SetBinding(ContentPresenter.ContentProperty, oContentBinding);
            oTemplate.VisualTree.AppendChild(oContentPres);

            // The parameter is already a ToggleButton, so this branch is skipped only when oButton
            // is null.
            ToggleButton oToggleButton = oButton as ToggleButton;
            if (oToggleButton != null)
            {
                FrameworkElementFactory oImage = new FrameworkElementFactory(typeof(Image));
                oImage.SetValue(FrameworkElement.MarginProperty, Padding);
                oImage.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                oImage.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
                oImage.SetValue(UIElement.IsHitTestVisibleProperty, false);
                Binding oImageBinding = new Binding("Content.Source");
                oImageBinding.Source = oToggleButton;
                oImage.SetBinding(Image.SourceProperty, oImageBinding);
                oTemplate.VisualTree.AppendChild(oImage);
            }

            // Entries have only a hover highlight and no checked state, so the popup does not mark
            // the current selection.
            Trigger oMouseInTrigger = new Trigger();
            oMouseInTrigger.Property = UIElement.IsMouseOverProperty;
            oMouseInTrigger.Value = true;
            oMouseInTrigger.Setters.Add(new Setter(UIElement.OpacityProperty, 0.5, oStateRect.Name));
            oTemplate.Triggers.Add(oMouseInTrigger);
            return oTemplate;
        }

        /// <summary>
        /// Lets a button in the collection take over the selection when it gets checked from
        /// elsewhere, for example in XAML or code. The already selected button is ignored, since
        /// its own Checked handler covers it.
        /// </summary>
        private void oNewButton_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton oButton = sender as ToggleButton;
            if (oButton != null && !oButton.Equals(SelectedButton))
            {
            	SelectedButton = oButton;
                // The Checked event that brought us here had already fired before the setter
                // subscribed m_oSelectedButton_Checked, so this control has to be checked
                // explicitly.
                IsChecked = true;
            }
        }

        void m_oSelectedButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // Reflects the selected button's state onto this control; OnChecked and OnUnchecked go
            // the other way.
            IsChecked = false;
        }

        void m_oSelectedButton_Checked(object sender, RoutedEventArgs e)
        {
            IsChecked = true;
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            // The mirroring cannot loop: setting IsChecked to its current value raises no event.
            // Example: a click checks this control, this sets the selected button to true, its
            // handler sets IsChecked to true again, and nothing further fires.
            base.OnChecked(e);
            if (m_oSelectedButton != null)
            {
                m_oSelectedButton.IsChecked = true;
            }
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            if (m_oSelectedButton != null)
            {
                m_oSelectedButton.IsChecked = false;
            }
        }
    }
}
