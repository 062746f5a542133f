/*
 * Code-behind for a window that records usage statistics for the data source manager tool and
 * handles its closing. Loading sizes the tree list columns, counts one open and subscribes to
 * Closed. A tab switch is counted at most once per window. Closing publishes the sender and
 * arguments through a dependency property, and Closed queues the end of the open-time measurement.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;

using SoldeVik.TelroDor.UI.View.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.View.Dialog;

/// <summary>
/// Interaction logic for DataSourceManagerWindow.xaml
/// </summary>
public partial class DataSourceManagerWindow : MetroWindow
{
    public static readonly DependencyProperty ClosingCommandProperty = DependencyProperty.Register("ClosingCommand", typeof(ICommand), typeof(MetroWindow), new PropertyMetadata(null));
    public static readonly DependencyProperty EventHandlerParametersProperty = DependencyProperty.Register("EventHandlerParameters", typeof(Tuple<object, EventArgs>), typeof(MetroWindow), new PropertyMetadata(null));

    public ICommand ClosingCommand
    {
        get { return (ICommand)GetValue(ClosingCommandProperty); }
        set { SetValue(ClosingCommandProperty, value); }
    }

    public Tuple<object, EventArgs> EventHandlerParameters
    {
        get { return (Tuple<object, EventArgs>)GetValue(EventHandlerParametersProperty); }
        set { SetValue(EventHandlerParametersProperty, value); }
    }

    private DataSourceManagerTool Tool => XtSingleton<DataSourceManagerTool>.Instance;

    public DataSourceManagerWindow()
    {
        InitializeComponent();
        Loaded += DataSourceManagerWindow_Loaded;
    }

    private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // SelectionChanged is a routed event, so selection changes inside nested selectors bubble
        // up here too; only changes that add a TabItem are counted.
        if (!e.AddedItems.OfType<System.Windows.Controls.TabItem>().Any())
            return;

        StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.TocViewChanged);
        // Detaching after the first counted change means each window adds to this statistic at
        // most once.
        TabControl.SelectionChanged -= TabControl_SelectionChanged;
    }

    private void DataSourceManagerWindow_Loaded(object sender, RoutedEventArgs e)
    {
        var treeListView = UIUtilities.FindChildByType<TreeListView>(TocTreeListContainer);
        if (treeListView != null)
        {
            // Columns 2 and 3 keep their widths, and the rest, minus 20, is split 1:3 between
            // columns 0 and 1. For example, an ActualWidth of 520 with 100 for columns 2 and 3
            // gives column 0 a width of 100 and column 1 a width of 300.
            double secondThirdWidth = treeListView.Columns[2].Width + treeListView.Columns[3].Width;

            treeListView.Columns[0].Width = (treeListView.ActualWidth - secondThirdWidth - 20) / 4;
            treeListView.Columns[1].Width = treeListView.Columns[0].Width * 3;
        }

        // Closed is subscribed only after loading, so the open time is ended only for a window
        // that loaded.
        Closed += DataSourceManagerWindow_Closed;

        StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.Open);
    }

    private async void DataSourceManagerWindow_Closed(object localSender, EventArgs args)
    {
        ((Window)localSender).Closed -= DataSourceManagerWindow_Closed;
        TabControl.SelectionChanged -= TabControl_SelectionChanged;
        // ContextIdle priority runs AddActiveTime after pending higher-priority dispatcher work.
        await Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(AddActiveTime));
    }

    private void AddActiveTime()
    {
        StatisticsManager.EndSetElapsedTimeValue(Tool.Name, StatisticsPropertyType.OpenTime);
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        // Set before the base raises Closing, so bindings on this property see the window and its
        // CancelEventArgs.
        EventHandlerParameters = new Tuple<object, EventArgs>(this, e);
        base.OnClosing(e);
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        Loaded -= DataSourceManagerWindow_Loaded;
    }

    private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Marking the command as handled stops it from routing further.
        e.Handled = true;
        Close();
    }
    private void OnCloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
        e.Handled = true;
    }
}
