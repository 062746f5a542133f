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
            public static string ErrorCaption => SoldeVik.TelroDor.Properties.Resources.ErrorCaption;

            /// <summary>A hidden string that no resource of the part names (null).</summary>
            public static string UnsupportedPathMessage => null;

            /// <summary>The host's main window, which owns the message.</summary>
            public static object Owner => System.Windows.Application.Current?.MainWindow;

            public static void ShowError(object owner, string message, string caption)
            {
                MessageBox.Show(message, caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
