/*
 * Code-behind for the main window; its constructor loads the XAML layout, whose only content is a
 * tree view named VersionTreeView that code reaches by that field name.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Core;
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using ObriNo.Licensing.Exceptions;
    using ObriNo.Licensing.Utilities;
    using ObriNo.Licensing.Utilities.Desktop;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
        }
    }
}
