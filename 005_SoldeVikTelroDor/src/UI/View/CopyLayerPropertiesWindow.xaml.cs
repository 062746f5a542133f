using System.Windows;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// The layer properties to copy (<see cref="ViewModels.CopyLayerPropertiesViewModel"/>): those checked are copied on OK.
    /// </summary>
    public partial class CopyLayerPropertiesWindow : MetroWindow
    {
        public CopyLayerPropertiesWindow()
        {
            InitializeComponent();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
