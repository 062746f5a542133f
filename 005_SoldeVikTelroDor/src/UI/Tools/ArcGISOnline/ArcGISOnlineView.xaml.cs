/*
 * Code-behind for the ArcGIS Online view that clears the view model's text filter whenever an
 * ArcGISOnlineViewModel becomes the data context.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
    /// <summary>
    /// Interaction logic for ArcGISOnlineView.xaml
    /// </summary>
    public partial class ArcGISOnlineView : UserControl
    {
        public ArcGISOnlineView()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as ArcGISOnlineViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Resetting here means a view model starts unfiltered each time it is attached; any
            // other DataContext type is ignored.
            viewModel.TextFilter = string.Empty;
        }
    }
}
