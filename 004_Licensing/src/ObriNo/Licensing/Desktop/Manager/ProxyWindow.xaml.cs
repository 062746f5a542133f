/*
 * Code-behind for the proxy window; the constructor loads its XAML layout, an empty grid.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using System.Windows;

    public partial class ProxyWindow : Window
    {
        public ProxyWindow()
        {
            this.InitializeComponent();
        }
    }
}
