using System;
using System.Windows;
using System.Windows.Media;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The colour scheme of the add-in's dock panes: a pane's view takes the application's theme, and follows a change of
    /// the scheme with the scheme's window background.
    /// </summary>
    internal static class ColorManager
    {
        public static event EventHandler<ColorSchemeChangedEventArgs> ColorSchemeChanged;

        public static void ApplyColorScheme(FrameworkElement element)
        {
            if (Application.Current != null)
                element.Resources.MergedDictionaries.Add(Application.Current.Resources);
        }

        public static Brush ToWindowsBackgroundBrush(ColorSchemeChangedEventArgs e) =>
            Application.Current?.TryFindResource(ColorSchemeBrush.XtWindowBackgroundBrush.ToString()) as Brush;
    }
}
