/*
 * A color picker control built on a Border. Clicking the button or the swatch rectangle flips the
 * button's checked state. When the hosted color settings element reports a selection, the popup is
 * closed and a bubbling SelectionChanged routed event is raised. SelectedColor and
 * PopupColorSettings are dependency properties. IsDisplayColor is a plain property that hides the
 * swatch.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SharedElements
{
    /// <summary>
    /// ColorSelectionBox.xaml の相互作用ロジック
    /// </summary>
    public partial class ColorSelectionBox : Border
    {
        public ColorSelectionBox()
        {
            InitializeComponent();
        }
        #region EventHandler

        /// <summary>
        /// The popup is closed before SelectionChanged is raised, so any listener runs while the
        /// popup is already hidden.
        /// </summary>
        void colorSettings_ColorSelected(object sender, EventArgs e)
        {
            // ポップアップを閉じる
            m_oPopup.IsOpen = false;
            // 色選択イベント発行
            RaiseSelectionChangedEvent();
        }
        #endregion
        #region CustomEvent
        /// <summary>
        /// The CLR add and remove accessors pass handlers to the element's routed-event store. This
        /// lets callers use += or attach handlers in XAML.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent
            ("SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(ColorSelectionBox));

        #region RaiseSelectionChangedEvent

        private void RaiseSelectionChangedEvent()
        {
            // The added and removed lists are always empty, so the args do not say which color was
            // chosen.
            SelectionChangedEventArgs args = new SelectionChangedEventArgs(SelectionChangedEvent, new System.Collections.ArrayList(), new System.Collections.ArrayList());
            RaiseEvent(args);
        }
        #endregion
        #endregion


        /// <summary>
        /// Poup Setting
        /// </summary>
        public static readonly DependencyProperty PopupColorSettingsProperty =
            DependencyProperty.Register("PopupColorSettings", typeof(ColorSettings), MethodInfo.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(null));

        public ColorSettings PopupColorSettings
        {
            get { return (ColorSettings)GetValue(PopupColorSettingsProperty); }
            set { SetValue(PopupColorSettingsProperty, value); }
        }

        /// <summary>
        /// GetCurrentMethod runs inside the static initializer, so DeclaringType is
        /// ColorSelectionBox. No metadata is given, so SelectedColor starts as null.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Brush), MethodInfo.GetCurrentMethod().DeclaringType);

        public Brush SelectedColor
        {
            get { return (Brush)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }


        /// <summary>
        /// A press outside the popup's capture is marked handled during the tunnel, and the base
        /// method is not called. Toggling happens on mouse up in the handlers below.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // ポップアップがキャプチャされていない場合は「処理済み」にしとく
            // ※コレやんないと、ボタンクリックしてもポップアップ閉じない罠
            if (!m_oPopup.IsMouseCaptureWithin)
                e.Handled = true;
        }
        /// <summary>
        /// If IsChecked is null, negating it gives null again, so the state stays null.
        /// </summary>
        private void m_oButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_oButton.IsChecked = !m_oButton.IsChecked;
        }

        private void Rectangle_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_oButton.IsChecked = !m_oButton.IsChecked;
        }


        /// <summary>
        /// This is a plain field rather than a dependency property, so it cannot be the target of a
        /// binding or a style setter.
        /// </summary>
        bool m_bIsDisplayColor = true;
        public bool IsDisplayColor
        {
            get { return m_bIsDisplayColor; }
            set
            {
                m_bIsDisplayColor = value;

                // Setting this back to true only shows the swatch again. It does not undo the
                // DisplayNoColor call.
                if (!m_bIsDisplayColor)
                {
                    colorSettings.DisplayNoColor();
                    m_oRect.Visibility = Visibility.Collapsed;
                }
                else
                {
                    m_oRect.Visibility = Visibility.Visible;
                }
                    
            }
        }
    }
}
