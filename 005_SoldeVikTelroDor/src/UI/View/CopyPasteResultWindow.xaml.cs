/*
 * Code-behind for a metro-styled results dialog that records usage statistics under one shared
 * name: an open count on load, the time until the first rendered content has gone idle, help
 * requests, and closes by the user. The close command either ends a modal dialog with a result
 * taken from its parameter or simply closes a modeless window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for CopyPasteResultWindow.xaml
    /// </summary>
    public partial class CopyPasteResultWindow : MetroWindow
    {

        private const int HelpId = 16655;

        private const string StatisticsName = "Paste Properties";

        private WindowClosedByUserStatisticsHelper _closedByUserStatisticsHelper;

        public CopyPasteResultWindow()
        {
            InitializeComponent();
            _closedByUserStatisticsHelper = new WindowClosedByUserStatisticsHelper(this, StatisticsName, StatisticsPropertyType.DialogClosedByUser);
            Loaded += OnWindowLoaded;
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.Open);
            // Assigned after declaration so the delegate can unsubscribe itself, making the
            // open-time measurement run only on the first ContentRendered.
            EventHandler contentRenderedHandler = null;
            contentRenderedHandler = async delegate (object sender1, EventArgs args)
            {
                ((Window)sender1).ContentRendered -= contentRenderedHandler;
                // ContextIdle defers the measurement until higher-priority layout and render work
                // has drained.
                await Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate
                {
                    StatisticsManager.EndSetElapsedTimeValue(StatisticsName, StatisticsPropertyType.OpenTime);
                })).Task;
            };

            ContentRendered += contentRenderedHandler;
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            if (DataContext is not CopyPasteResultViewModel)
            {
                return;
            }

            // Only a boxed true runs the tool; null, false or any other value counts as a close by
            // the user.
            bool runGPTool = e.Parameter is true;
            if (!runGPTool)
            {
                _closedByUserStatisticsHelper.WriteStatistics();
            }

            // DialogResult can be set only on a window shown with ShowDialog, and setting it
            // closes the window and returns runGPTool to the caller.
            if (ComponentDispatcher.IsThreadModal)
            {
                DialogResult = runGPTool;
            }
            else
            {
                Close();
            }

        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.HelpGeneral);
            LocalizedHelpProvider.Instance.ShowHelp(null, HelpId);
        }
    }


}
