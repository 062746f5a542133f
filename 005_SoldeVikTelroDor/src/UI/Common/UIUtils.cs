using ArcGIS.Desktop.Framework.Dialogs;

namespace SoldeVik.TelroDor.UI.Common
{
    /// <summary>
    /// Messages the commands show to the user.
    /// </summary>
    public static class UIUtils
    {
        public static class Messager
        {
            public const string ErrorCaption = "Error";

            public const string UnsupportedPathMessage = "The source of the selected item is a web address: it has no folder to show.";

            /// <summary>The host's main window, which owns the message.</summary>
            public static object Owner => System.Windows.Application.Current?.MainWindow;

            public static void ShowError(object owner, string message, string caption)
            {
                MessageBox.Show(message, caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
