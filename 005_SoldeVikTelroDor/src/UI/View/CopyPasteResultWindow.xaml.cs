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

        private WindowClosedByUserStatisticsHelper _closedByUserStatisticsHelper;

        public CopyPasteResultWindow()
        {
            InitializeComponent();
            _closedByUserStatisticsHelper = new WindowClosedByUserStatisticsHelper(this, "Window Opened And Closed by User", StatisticsPropertyType.DialogClosedByUser);
            Loaded += OnWindowLoaded;
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            Statistics.Save("Window Opened", StatisticsPropertyType.Open);
            EventHandler contentRenderedHandler = null;
            contentRenderedHandler = async delegate (object sender1, EventArgs args)
            {
                ((Window)sender1).ContentRendered -= contentRenderedHandler;
                await Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate
                {
                    Statistics.Save("Window Render Time", StatisticsPropertyType.OpenTime);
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

            bool runGPTool = e.Parameter is true;
            if (!runGPTool)
            {
                _closedByUserStatisticsHelper.Save();
            }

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
            Statistics.Save("Help", StatisticsPropertyType.HelpGeneral);
            SoldeVik.TelroDor.Core.utilities.ArcGIS.Help.ShowHelp(System.Windows.Application.Current, null, HelpId);
        }
    }


}
