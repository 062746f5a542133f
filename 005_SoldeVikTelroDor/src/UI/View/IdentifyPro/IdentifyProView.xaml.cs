/*
 * Code-behind for a WPF control that shows identify results: clickable feature rows, an editable
 * attribute grid, an attachment list and a layout split between a ToC pane and an object-info
 * pane. Mouse handlers pass clicks to the view model held in DataContext. For attachments, a 500
 * ms timer lets a single click open an item only if no double click, which deletes it, arrives
 * first. Splitter and maximize handlers set row heights and column widths together, so both grid
 * orientations get the same proportions, and tab changes are counted in StatisticsManager.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.View.IdentifyPro
{
  /// <summary>
  /// Interaction logic for IdentifyProView.xaml
  /// </summary>
  public partial class IdentifyProView : UserControl
  {
    /// <summary>
    /// Shared by the click handlers: a left press stores the attachment in Tag and starts the
    /// timer, a double click stops it, and the tick opens whatever Tag holds.
    /// </summary>
    private DispatcherTimer _idAttachmentMouseTimer;
    /// <summary>
    /// 1* gives a pane all remaining space, while 0* collapses its partner.
    /// </summary>
    private GridLength _starLength = new GridLength(1.0, GridUnitType.Star);
    private GridLength _collapsedLength = new GridLength(0.0, GridUnitType.Star);

    public IdentifyProView()
    {
      _idAttachmentMouseTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(500), DispatcherPriority.Background, IdAttachmentMouseTimer_Tick, Dispatcher.CurrentDispatcher);
      InitializeComponent();
    }

    /// <summary>
    /// The cast throws if DataContext holds another type.
    /// </summary>
    private IdentifyProViewModel ViewModel => (IdentifyProViewModel)DataContext;

    private async void FeatureBorder_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      var identifyFeature = sender as FrameworkElement;
      if (identifyFeature == null)
        return;

      var identifyProViewModel = this.ViewModel;
      try
      {
        var oid = identifyFeature.DataContext;

        // A left press on the feature whose attributes are open closes them first; the geometry
        // selection below runs either way.
        if (identifyProViewModel.OpenAttributesOID == oid &&
          e.LeftButton == MouseButtonState.Pressed)
        {
          identifyProViewModel.CloseAttributes(oid);
        }

        // If the view model says the selection should be cleared, the event stays unhandled and
        // keeps routing; otherwise it is marked handled. Any exception is swallowed.
        var shouldClearSelection = await identifyProViewModel.SelectGeometryOfFeature(oid, true);
        e.Handled = !shouldClearSelection;
      }
      catch (Exception)
      {
      }
    }

    private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
    {
      var cell = e.OriginalSource as DataGridCell;
      if (cell == null)
        return;

      var dataGrid = sender as DataGrid;
      if (dataGrid == null)
        return;

      // Entering edit mode when a cell gets focus lets a single click start editing.
      dataGrid.BeginEdit(e);

      var control = VisualTreeUtils.GetVisualChild<Control>(cell);
      if (control == null)
        return;

      control.Focus();
      // Text boxes get their whole text selected, except GUID attributes; combo boxes open their
      // drop-down.
      switch (control)
      {
        case TextBox tb:
          {
            if (tb.DataContext is GuidAttributeViewModel)
              break;

            tb.SelectAll();
          }
          break;
        case ComboBox combo:
          combo.IsDropDownOpen = true;
          break;
      }
      control.Focus();
    }

    private void AttachmentsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      var viewModel = (AttachmentViewModel)((ListBox)sender).SelectedItem;
      if (viewModel == null)
        return;

      // Cancels the pending single-click open, so a double click deletes without also opening.
      _idAttachmentMouseTimer.Stop();

      e.Handled = true;

      // The delete task is not awaited.
      _ = viewModel.DeleteAttachment();
    }

    private void IdentifyAttachment_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      var tb = (TextBlock)sender;
      var item = (AttachmentViewModel)tb.DataContext;
      if (item == null)
        return;

      var listBox = VisualTreeUtils.FindParentByType<ListBox>(tb);
      // Throws if no ListBox ancestor exists; a click is ignored unless that ListBox's DataContext
      // is this attachment.
      if (listBox.DataContext != item)
        return;

      // Example: a press at 0 ms starts the timer; a second click before 500 ms stops it,
      // otherwise the tick at 500 ms opens the item.
      _idAttachmentMouseTimer.Tag = item;
      _idAttachmentMouseTimer.Start();
    }

    private void IdAttachmentMouseTimer_Tick(object sender, EventArgs e)
    {
      var timer = _idAttachmentMouseTimer;
      // Stopping first makes the timer fire once per press.
      timer.Stop();

      if (timer.Tag is not AttachmentViewModel item)
        return;

      item.Open();
    }

    private void Identify_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Focus moves to the text box only when it becomes visible.
      var visible = (bool)e.NewValue;
      if (!visible)
        return;

      if (sender is TextBox tb)
        tb.Focus();
    }

    private async void Identify_Loaded(object sender, RoutedEventArgs e)
    {
      var tb = (TextBox)sender;

      var dataContext = (AttachmentViewModel)tb.DataContext;
      if (dataContext == null)
        return;

      await dataContext.Load();
    }

    private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
    {
      GridSplitter gridSplitter = (GridSplitter)sender;
      double actualWidth = gridSplitter.ActualWidth;
      double actualHeight = gridSplitter.ActualHeight;
      GridLength tocLength;
      GridLength objectInfoLength;
      // A splitter wider than tall divides rows, so the current row heights become star weights
      // for the columns; rows of 300 and 100 px give columns of 300* and 100*, keeping a 3:1 split
      // if the layout turns. The else branch copies column widths into row heights.
      if (actualWidth > actualHeight)
      {
        tocLength = new GridLength(this.ToC_Row.ActualHeight, GridUnitType.Star);
        objectInfoLength = new GridLength(this.ObjectInfo_Row.ActualHeight, GridUnitType.Star);
        this.ToC_Column.Width = tocLength;
        this.ObjectInfo_Column.Width = objectInfoLength;
      }
      else
      {
        tocLength = new GridLength(this.ToC_Column.ActualWidth, GridUnitType.Star);
        objectInfoLength = new GridLength(this.ObjectInfo_Column.ActualWidth, GridUnitType.Star);
        this.ToC_Row.Height = tocLength;
        this.ObjectInfo_Row.Height = objectInfoLength;
      }
    }

    private void ObjectInfo_MaximizeButton_Click(object sender, RoutedEventArgs e)
    {
      // Both row and column are set, so maximizing works whichever orientation the grid uses.
      this.ToC_Row.Height = _collapsedLength;
      this.ObjectInfo_Row.Height = _starLength;
      this.ToC_Column.Width = _collapsedLength;
      this.ObjectInfo_Column.Width = _starLength;
    }

    private void ToC_MaximizeButton_Click(object sender, RoutedEventArgs e)
    {
      this.ToC_Row.Height = _starLength;
      this.ObjectInfo_Row.Height = _collapsedLength;
      this.ToC_Column.Width = _starLength;
      this.ObjectInfo_Column.Width = _collapsedLength;
    }

    private void ObjectInfoHeader_MaximizeButton_Click(object sender, RoutedEventArgs e)
    {
      this.ToC_Row.Height = _collapsedLength;
      this.ObjectInfo_Row.Height = _starLength;
      this.ToC_Column.Width = _collapsedLength;
      this.ObjectInfo_Column.Width = _starLength;
    }

    private void ToCHeader_MaximizeButton_Click(object sender, RoutedEventArgs e)
    {
      this.ToC_Row.Height = _starLength;
      this.ObjectInfo_Row.Height = _collapsedLength;
      this.ToC_Column.Width = _starLength;
      this.ObjectInfo_Column.Width = _collapsedLength;
    }

    private void ObjectInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      TabControl tabControl = sender as TabControl;

      if (tabControl == null)
        return;

      if (!(tabControl.SelectedItem is TabItem tabItem))
        return;

      try
      {
        object dataContext = tabItem.DataContext;
        // The geometry tab counts ShowGeometry and the attachments tab ShowAttachments; other tabs
        // count nothing.
        if (dataContext is GeometryViewModel)
        {
          StatisticsManager.IncreaseValue(this.ViewModel.ComponentName, StatisticsPropertyType.ShowGeometry);
          return;
        }
        if (!(dataContext is AttachmentsViewModel))
          return;
        StatisticsManager.IncreaseValue(this.ViewModel.ComponentName, StatisticsPropertyType.ShowAttachments);
      }
      catch
      {
      }
      finally
      {
        // Commits on every path, including early returns and swallowed exceptions.
        StatisticsManager.CommitProperties(this.ViewModel.ComponentName);
      }
    }
  }
}
