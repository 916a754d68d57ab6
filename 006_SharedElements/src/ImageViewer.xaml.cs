/*
 * Shows one element at a time from an Images collection, with a 1-based CurrentImageIndex (0
 * meaning none) selecting CurrentImage, which in turn updates the HasImagesBefore and
 * HasImagesAfter flags. Swapping or editing the collection re-selects an image through the
 * property callbacks. With GrowUpOnMouseHover set, a one-shot hover timer opens a borderless
 * window near the control holding a second ImageViewer with copies of the images. That window
 * closes when the mouse leaves it or it loses activation, after which GrowUpClosed is raised.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media;

using log4net;
using System.Timers;
using System.Windows.Input;

namespace SharedElements
{
  /// <summary>
  /// Interaktionslogik für ImageViewer.xaml
  /// </summary>
  public partial class ImageViewer : UserControl, IDisposable
  {
    #region Events

    /// <summary>
    /// Bubbling event raised by the grid mouse handlers when a left press and its release both
    /// happen over the grid.
    /// </summary>
    public static readonly RoutedEvent ClickEvent =
      EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ImageViewer));
    public event RoutedEventHandler Click
    {
      add { AddHandler(ClickEvent, value); }
      remove { RemoveHandler(ClickEvent, value); }
    }
    // This method raises the Click event
    void RaiseClickEvent()
    {
      RoutedEventArgs newEventArgs = new RoutedEventArgs(ImageViewer.ClickEvent);
      RaiseEvent(newEventArgs);
    }

    public static readonly RoutedEvent GrowUpClosedEvent =
      EventManager.RegisterRoutedEvent("GrowUpClosed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ImageViewer));
    public event RoutedEventHandler GrowUpClosed
    {
      add { AddHandler(GrowUpClosedEvent, value); }
      remove { RemoveHandler(GrowUpClosedEvent, value); }
    }
    // This method raises the GrowUpClosed event
    void RaiseGrowUpClosedEvent()
    {
      RoutedEventArgs newEventArgs = new RoutedEventArgs(ImageViewer.GrowUpClosedEvent);
      RaiseEvent(newEventArgs);
    }

    #endregion

    private static readonly ILog log = global::log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public ImageViewer()
    {
      // Runs OnImagesChanged with no old collection; the empty list leaves CurrentImage null since
      // EmptyImageListSymbol still has its null default.
      Images = new ObservableCollection<FrameworkElement>();

      InitializeComponent();

      // Der Grow-Timer
      m_oMouseHoverTimer = new Timer();
      // One-shot timer: each Start schedules a single Elapsed one second later, unless it is
      // stopped first.
      m_oMouseHoverTimer.Interval = 1000;
      m_oMouseHoverTimer.AutoReset = false;
      m_oMouseHoverTimer.Elapsed += m_oMouseHoverTimer_Elapsed;
    }

    #region DependencyProperties
    /**************************************************************************************************************************/

    public static readonly DependencyProperty EmptyImageListSymbolProperty =
      DependencyProperty.Register("EmptyImageListSymbol", typeof(ImageSource),
        MethodInfo.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(null));
    public ImageSource EmptyImageListSymbol
    {
      get { return (ImageSource)GetValue(EmptyImageListSymbolProperty); }
      set { SetValue(EmptyImageListSymbolProperty, value); }
    }

    /// <summary>
    /// Off by default, so the viewer created for the grow-up window never opens another one.
    /// </summary>
    public static readonly DependencyProperty GrowUpOnMouseHoverProperty =
      DependencyProperty.Register("GrowUpOnMouseHover", typeof(bool),
        MethodInfo.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(false));
    public bool GrowUpOnMouseHover
    {
      get { return (bool)GetValue(GrowUpOnMouseHoverProperty); }
      set { SetValue(GrowUpOnMouseHoverProperty, value); }
    }

    /// <summary>
    /// When null, the grow-up window shows copies of Images instead.
    /// </summary>
    public static readonly DependencyProperty GrowUpImagesProperty =
      DependencyProperty.Register("GrowUpImages", typeof(ObservableCollection<FrameworkElement>),
        MethodInfo.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(null));
    public ObservableCollection<FrameworkElement> GrowUpImages
    {
      get { return (ObservableCollection<FrameworkElement>)GetValue(GrowUpImagesProperty); }
      set { SetValue(GrowUpImagesProperty, value); }
    }

    public static readonly DependencyProperty ImagesProperty =
      DependencyProperty.Register("Images", typeof(ObservableCollection<FrameworkElement>),
        MethodInfo.GetCurrentMethod().DeclaringType,
        new FrameworkPropertyMetadata(null, ImagesChanged));
    public ObservableCollection<FrameworkElement> Images
    {
      get { return (ObservableCollection<FrameworkElement>)GetValue(ImagesProperty); }
      set { SetValue(ImagesProperty, value); }
    }

    private static void ImagesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as ImageViewer).OnImagesChanged(e.NewValue as ObservableCollection<FrameworkElement>,
                                              e.OldValue as ObservableCollection<FrameworkElement>);
    }
    /// <summary>
    /// Keeps the position across list swaps: at index 5 with a new list of 3 items, the index
    /// becomes Math.Min(3, 5) = 3. A non-empty list with nothing remembered starts at 1, and an
    /// empty or null list shows the placeholder image or nothing.
    /// </summary>
    private void OnImagesChanged(ObservableCollection<FrameworkElement> oNewValue, ObservableCollection<FrameworkElement> oOldValue)
    {
      if (oOldValue != null)
      {
        oOldValue.CollectionChanged -= Images_CollectionChanged;

        if (CurrentImageIndex > 0)
          m_iLastImageIndex = CurrentImageIndex;

        // Resetting to 0 makes the later assignment a real change; swapping lists at index 2 and
        // restoring 2 would otherwise fire no callback and keep showing the old list's element.
        CurrentImageIndex = 0;
      }

      if (oNewValue != null)
        oNewValue.CollectionChanged += Images_CollectionChanged;

      if (oNewValue != null && oNewValue.Count > 0)
      {
        if (m_iLastImageIndex.HasValue && m_iLastImageIndex.Value > 0)
          CurrentImageIndex = Math.Min(oNewValue.Count, m_iLastImageIndex.Value);
        else
          CurrentImageIndex = 1;
      }
      else
      {
        if (EmptyImageListSymbol != null)
          CurrentImage = new Image() { Source = EmptyImageListSymbol };
        else
          CurrentImage = null;
      }
    }

    /// <summary>
    /// Any add, remove, move or reset returns the view to the first item.
    /// </summary>
    private void Images_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (Images.Count > 0)
      {
        CurrentImageIndex = 1;
        CurrentImage = Images[0];
        // Called directly because property callbacks fire only on an actual value change: if index
        // 1 and the first element are already set, going from 1 to 2 items would otherwise leave
        // HasImagesAfter false.
        OnCurrentImageChanged(CurrentImage);
      }
      else
      {
        CurrentImageIndex = 0;
        if (EmptyImageListSymbol != null)
          CurrentImage = new Image() { Source = EmptyImageListSymbol };
        else
          CurrentImage = null;
      }

      // Passes the same collection instance as the new value with null as the old one.
      OnPropertyChanged(new DependencyPropertyChangedEventArgs(ImagesProperty, null, Images));
    }

    public static readonly DependencyProperty CurrentImageProperty =
      DependencyProperty.Register("CurrentImage", typeof(FrameworkElement),
            MethodInfo.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(CurrentImageChanged));
    public FrameworkElement CurrentImage
    {
      get { return (FrameworkElement)GetValue(CurrentImageProperty); }
      set { SetValue(CurrentImageProperty, value); }
    }

    private static void CurrentImageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as ImageViewer).OnCurrentImageChanged(e.NewValue as FrameworkElement);
    }
    /// <summary>
    /// Example: with 4 images at index 2, both flags are true (2 &gt; 1, 2 &lt; 4); at index 4 only
    /// HasImagesBefore holds. A null image clears both flags and sets the index to 0.
    /// </summary>
    private void OnCurrentImageChanged(FrameworkElement oNewValue)
    {
      if (oNewValue != null)
      {
        HasImagesBefore = CurrentImageIndex > 1;
        HasImagesAfter = Images != null && CurrentImageIndex < Images.Count;
      }
      else
      {
        HasImagesBefore = HasImagesAfter = false;
        CurrentImageIndex = 0;
      }
    }

    public static readonly DependencyProperty HasImagesBeforeProperty =
      DependencyProperty.Register("HasImagesBefore", typeof(bool),
        MethodInfo.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(false));
    public bool HasImagesBefore
    {
      get { return (bool)GetValue(HasImagesBeforeProperty); }
      set { SetValue(HasImagesBeforeProperty, value); }
    }

    public static readonly DependencyProperty HasImagesAfterProperty =
      DependencyProperty.Register("HasImagesAfter", typeof(bool),
        MethodInfo.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(false));
    public bool HasImagesAfter
    {
      get { return (bool)GetValue(HasImagesAfterProperty); }
      set { SetValue(HasImagesAfterProperty, value); }
    }

    public static readonly DependencyProperty CurrentImageIndexProperty =
      DependencyProperty.Register("CurrentImageIndex", typeof(int),
            MethodInfo.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(CurrentImageIndexChanged));
    public int CurrentImageIndex
    {
      get { return (int)GetValue(CurrentImageIndexProperty); }
      set { SetValue(CurrentImageIndexProperty, value); }
    }

    private static void CurrentImageIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as ImageViewer).OnCurrentImageIndexChanged((int)e.NewValue);
    }
    /// <summary>
    /// Only indices 1 through Count select Images[index - 1]; 0, negative values or Count + 1 leave
    /// CurrentImage unchanged.
    /// </summary>
    private void OnCurrentImageIndexChanged(int iNewValue)
    {
      if (Images != null && Images.Count > 0 && Images.Count >= iNewValue && iNewValue > 0)
        CurrentImage = Images[iNewValue - 1];
    }

    public static readonly DependencyProperty StrokeThicknessProperty =
      DependencyProperty.Register("StrokeThickness", typeof(Thickness),
        MethodInfo.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(new Thickness(1)));
    public Thickness StrokeThickness
    {
      get { return (Thickness)GetValue(StrokeThicknessProperty); }
      set { SetValue(StrokeThicknessProperty, value); }
    }

    public static readonly DependencyProperty ImageBorderBrushProperty =
      DependencyProperty.Register("ImageBorderBrush", typeof(Brush),
        MethodInfo.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(null));
    public Brush ImageBorderBrush
    {
      get { return (Brush)GetValue(ImageBorderBrushProperty); }
      set { SetValue(ImageBorderBrushProperty, value); }
    }
    /**************************************************************************************************************************/
    #endregion

    protected override void OnMouseEnter(MouseEventArgs e)
    {
      base.OnMouseEnter(e);

      if (GrowUpOnMouseHover)
        m_oMouseHoverTimer.Start();
    }
    protected override void OnMouseLeave(MouseEventArgs e)
    {
      base.OnMouseLeave(e);

      // Stopped regardless of GrowUpOnMouseHover, so a pending grow-up never opens after the
      // pointer has left.
      m_oMouseHoverTimer.Stop();
    }
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      if (GrowUpOnMouseHover)
      {
        // Restarts the full countdown, so the window opens only once the pointer has rested for a
        // second.
        m_oMouseHoverTimer.Stop();
        m_oMouseHoverTimer.Start();
      }

      // Holds for a viewer placed directly as a window's content, like the one in the grow-up
      // window, which takes keyboard focus as the mouse moves over it.
      if (Parent != null && Parent is Window)
        Focus();
    }
    protected override void OnMouseDown(MouseButtonEventArgs e)
    {
      base.OnMouseDown(e);

      if (GrowUpOnMouseHover)
        m_oMouseHoverTimer.Stop();
    }
    protected override void OnMouseUp(MouseButtonEventArgs e)
    {
      base.OnMouseUp(e);

      if (GrowUpOnMouseHover)
        m_oMouseHoverTimer.Start();
    }

    private void DisplayGrowUpDlg()
    {
      Window oDlg = new Window();
      // A failure while building or placing the window is logged as a warning and swallowed, so
      // nothing is shown.
      try
      {
        oDlg.WindowStartupLocation = WindowStartupLocation.Manual;
        oDlg.WindowStyle = WindowStyle.None;
        oDlg.ShowInTaskbar = false;
        oDlg.Width = 400d;
        oDlg.Height = 266d;

        // Elements get copies since a WPF element can have only one parent: an Image gets a new
        // Image with a cloned Source, an ICloneable its own clone, and anything else is reused.
        ObservableCollection<FrameworkElement> oImages = new ObservableCollection<FrameworkElement>();
        var usedImages = GrowUpImages != null ? GrowUpImages : Images;
        foreach (FrameworkElement item in usedImages)
        {
          Image oOrigImage = item as Image;
          ICloneable oOrigCloneable = item as ICloneable;
          if (oOrigImage != null)
          {
            Image oCopy = new Image();
            oCopy.Source = oOrigImage.Source.Clone();
            oImages.Add(oCopy);
          }
          else if (oOrigCloneable != null)
          {
            oImages.Add(oOrigCloneable.Clone() as FrameworkElement);
          }
          else
            oImages.Add(item);
        }

        ImageViewer oAnotherImageViewer = new ImageViewer() { Images = oImages, CurrentImageIndex = CurrentImageIndex };
        oDlg.Content = oAnotherImageViewer;
        oDlg.Owner = Application.Current.MainWindow;

        // Centers the window on this control's midpoint in screen coordinates, then pulls it back
        // inside the main window's right and bottom limits.
        Point oTopLeft = this.PointToScreen(new Point(0, 0));
        Point oSuggestedLocation = new Point(oTopLeft.X + ActualWidth / 2,
                                             oTopLeft.Y + ActualHeight / 2);

        double dlgScreenRight = Application.Current.MainWindow.Left + Application.Current.MainWindow.ActualWidth;
        if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
          dlgScreenRight += Application.Current.MainWindow.Left;
        // Example: midpoint X 1000 gives left 800; with a right limit of 1100, 800 + 400 exceeds
        // it by 100, so left becomes 700. A negative left becomes 0 only when no right overflow
        // was corrected.
        double maxX = oSuggestedLocation.X - oDlg.Width / 2;
        if (maxX + oDlg.Width > dlgScreenRight)
        {
          double diff = maxX + oDlg.Width - dlgScreenRight;
          maxX -= diff;
        }
        else if (maxX < 0)
          maxX = 0;

        double mainWindowBottom = Application.Current.MainWindow.Top + Application.Current.MainWindow.ActualHeight;
        if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
        {
          if (Application.Current.MainWindow.WindowStyle == WindowStyle.None)
            mainWindowBottom = Application.Current.MainWindow.ActualHeight - 12;
          else
            mainWindowBottom += Application.Current.MainWindow.Top;
        }
        double maxY = oSuggestedLocation.Y - oDlg.Height / 2;
        if (maxY + oDlg.Height > mainWindowBottom)
        {
          double diff = maxY + oDlg.Height - mainWindowBottom;
          maxY -= diff;
        }
        else if (maxY < 0)
          maxY = 0;

        oDlg.Left = maxX;
        oDlg.Top = maxY;

        oDlg.MouseLeave += oDlg_MouseLeave;
        oDlg.Deactivated += oDlg_Deactivated;

        oDlg.Show();
      }
      catch (Exception oEx)
      {
        log.Warn("Folgende Exception bei DisplayGrowUpDlg wurde unterdrückt!", oEx);
      }
    }

    private void m_oMouseHoverTimer_Elapsed(object sender, ElapsedEventArgs e)
    { // Bei Justierungen darauf achten, dass die Timerdisposals plangemäß durchgeführt werden.
      // Elapsed runs on a thread-pool thread, so the window is built on the control's dispatcher
      // thread.
      Dispatcher.BeginInvoke(new Action(() => DisplayGrowUpDlg()), null);
    }
    private void oDlg_Deactivated(object sender, EventArgs e)
    {
      CloseWindow(sender);
    }
    private void oDlg_MouseLeave(object sender, MouseEventArgs e)
    {
      CloseWindow(sender);
    }

    /// <summary>
    /// Handlers come off before Close so the deactivation that closing can cause does not run this
    /// method again for the same window. Disposing the nested viewer empties its copied list.
    /// GrowUpClosed is raised even when sender is not a Window.
    /// </summary>
    private void CloseWindow(object sender)
    {
      Window oDlg = sender as Window;
      if (oDlg != null)
      {
        oDlg.MouseLeave -= oDlg_MouseLeave;
        oDlg.Deactivated -= oDlg_Deactivated;
        (oDlg.Content as ImageViewer).Dispose();
        oDlg.Close();
        oDlg.Owner.Activate();
      }
      RaiseGrowUpClosedEvent();
    }

    private void m_buForward_Click(object sender, RoutedEventArgs e)
    {
      // Moves the 1-based index; a value past either end selects no new image, per the range check
      // in OnCurrentImageIndexChanged.
      CurrentImageIndex++;
    }
    private void m_buBack_Click(object sender, RoutedEventArgs e)
    {
      CurrentImageIndex--;
    }

    #region Mouse handling
    /// <summary>
    /// Set by a left press on the grid and cleared on release or leave, so a press outside followed
    /// by a release inside raises no Click.
    /// </summary>
    private bool m_bMouseDownBefore;
    private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      m_bMouseDownBefore = true;
    }
    private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if (m_bMouseDownBefore)
      {
        m_bMouseDownBefore = false;
        RaiseClickEvent();
      }
    }
    private void Grid_MouseLeave(object sender, MouseEventArgs e)
    {
      m_bMouseDownBefore = false;
    }
    #endregion

    #region Implementation of IDisposable
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Unhooking before Clear keeps Images_CollectionChanged from running for the reset. Clear
    /// empties whatever collection is assigned, including one supplied by the caller, and the null
    /// CurrentImage resets both flags and the index to 0.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (Images != null)
          Images.CollectionChanged -= Images_CollectionChanged;
        if (Images != null)
          Images.Clear();
        CurrentImage = null;
      }
    }
    #endregion

    private Timer m_oMouseHoverTimer;
    /// <summary>
    /// Index saved by OnImagesChanged when a list with a selection is swapped out; null until then.
    /// </summary>
    private int? m_iLastImageIndex;
  }
}
